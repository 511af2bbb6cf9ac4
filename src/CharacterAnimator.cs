/*
 * Plays a named animator state, and does nothing while no Animator is assigned.
 */
using UnityEngine;

public class CharacterAnimator : MonoBehaviour {
    
    public Animator anim;
    	  
    public void PlayAnimation(string name) {
      if (anim != null)
      {
        anim.Play(name);
      }
    }
  }
