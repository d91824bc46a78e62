 /*
  * Draws a swipe trail by placing pooled smoke sprites along the path between two screen positions
  * and playing one animation on each. Emit fills the pool up to ParticleCount, then steps through
  * it in a ring, and each placed particle takes the next depth from a 100 to 200 cycle.
  */
 using UnityEngine;
 using System.Collections.Generic;

 [System.Serializable]
 public class ParticleController : MonoBehaviour
 {
     public Transform SmokePrefab;
    public Camera m_Camera2D;

     public float ParticleFrequency;
     public int ParticleCount;
     private List<Transform> ParticleList;
     
     private int CurrentParticle;
     private int MaxCurrentParticleZ;
     private int BaseCurrentParticleZ;
     private int CurrentParticleZ;
     
     public int CurrentAnim;
     
     public ParticleController()
     {
         ParticleList = new List<Transform>();
         MaxCurrentParticleZ = 200;
         BaseCurrentParticleZ = 100;
         CurrentParticleZ = BaseCurrentParticleZ; 
     }
    
     public void Awake()
    {
        CurrentParticle = 0;
    }
    
     public void IncrementCurrentParticleZ()
     {
         // Cycles 100, 101, … 200, then back to 100; the value is the distance from m_Camera2D
         // passed to ScreenToWorldPoint.
         CurrentParticleZ = (CurrentParticleZ < MaxCurrentParticleZ) ? CurrentParticleZ + 1 : BaseCurrentParticleZ;
     }
     
     public void IncrementCurrentParticle()
     {
        // Wraps to 0 after the last index; with three particles the order is 0, 1, 2, 0, so the
        // oldest one is reused.
        CurrentParticle = (CurrentParticle + 1 > ParticleList.Count - 1) ? 0 : CurrentParticle + 1;
     }
     
     public void Emit(Vector2 PreviousMousePosition, Vector2 CurrentMousePosition)
     {
         // The ParticleCount smoke particles are made on the first swipe, then reused in turn.
         while(ParticleList.Count < ParticleCount)
         {
             ParticleList.Add((Transform)Instantiate(SmokePrefab));
         }

         // One particle every ParticleFrequency screen units along the swipe, the last on the current
         // position, and always at least that one.
         int iCount = Mathf.Max(1, Mathf.FloorToInt(Vector2.Distance(PreviousMousePosition, CurrentMousePosition) / ParticleFrequency));
         for(int i = 1; i <= iCount; i++)
         {
             // i starts at 1, so the previous position itself gets no particle. For example, a
             // 25-unit swipe with ParticleFrequency 10 gives 2 particles, one halfway and one at
             // the end.
             Vector2 vScreenPosition = Vector2.Lerp(PreviousMousePosition, CurrentMousePosition, (float)i / iCount);
             Transform particle = ParticleList[CurrentParticle];
             IncrementCurrentParticle();
             particle.position = m_Camera2D.ScreenToWorldPoint(new Vector3(vScreenPosition.x, vScreenPosition.y, CurrentParticleZ));
             IncrementCurrentParticleZ();
             particle.gameObject.SetActive(true);
             (particle.GetComponent(typeof(PackedSprite)) as PackedSprite).PlayAnim(CurrentAnim);
         }
     }
 }
