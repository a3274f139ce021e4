/*
 * Keeps the animator bool parameter named nameS set to value, both on entering the state and on
 * every update while in it.
 */
using UnityEngine;

public class Test : StateMachineBehaviour
{
    
    public bool value;
    public string nameS= "kick";
     override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        

       animator.SetBool(nameS, value);
    }
    
    

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        animator.SetBool(nameS, value);
    }

    
}
