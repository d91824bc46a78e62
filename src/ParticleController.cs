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
         // Z cycles from 100 to 200 inclusive: after 200 comes 100, so there are 101 distinct
         // values.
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
         CurrentParticleZ = (CurrentParticleZ < MaxCurrentParticleZ) ? CurrentParticleZ + 1 : BaseCurrentParticleZ;
     }
     
     public void IncrementCurrentParticle()
     {
        // Wraps to 0 after the last index. With an empty list, it stays 0.
        CurrentParticle = (CurrentParticle + 1 > ParticleList.Count - 1) ? 0 : CurrentParticle + 1;
     }
     
     public void Emit(Vector2 PreviousMousePosition, Vector2 CurrentMousePosition)
     {
     }
 }
