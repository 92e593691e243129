/*
 * On entering a state, picks a random sub-state index for the animator, using the trimmed count
 * when CharacterLoader has set the trimmed-animations flag.
 */
using UnityEngine;

namespace Character.Animation
{
    public class CharacterSubStateBehavior : StateMachineBehaviour
    {
        private const string ClickAnimationTrigger = "SubState";
        
        [SerializeField]
        private int _statesCount = 2;

        [SerializeField]
        private int _trimedStatesCount = 2;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            int value = animator.GetBool(CharacterLoader.IsTriamedAnims) ? _trimedStatesCount : _statesCount;
            // Integer Random.Range excludes the upper bound, so with the default count of 2 the
            // index is 0 or 1.
            animator.SetInteger(ClickAnimationTrigger, Random.Range(0, value));
        }
    }
}
