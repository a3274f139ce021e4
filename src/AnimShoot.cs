/*
 * An empty animator state behaviour that overrides no callbacks.
 */
using UnityEngine;

public class AnimShoot : StateMachineBehaviour {
}
