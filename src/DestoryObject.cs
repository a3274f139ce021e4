/*
 * Destroys the animated GameObject as its animator leaves this state.
 */
using UnityEngine;

public class DestoryObject : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Destroy(animator.gameObject);
    }
}
