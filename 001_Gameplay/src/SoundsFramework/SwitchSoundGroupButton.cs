/*
 * Toggles the listed sound groups on click and shows either the "on" or the "off" objects to
 * match. The shown state comes from the first listed group only, so if the groups differ, the
 * icons follow the first one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

namespace SoundsFramework
{
    public class SwitchSoundGroupButton : AbstractButton
    {
        [Inject] private readonly SoundManager _soundManager = null;

        [FormerlySerializedAs("groups")] [SerializeField] private List<SoundGroup> _groups = new List<SoundGroup>();
        [FormerlySerializedAs("activatedSprite")] [SerializeField] private List<GameObject> _activatedSprite = new List<GameObject>();
        [FormerlySerializedAs("deactivatedSprite")] [SerializeField] private List<GameObject> _deactivatedSprite = new List<GameObject>();

        protected override void Awake()
        {
            base.Awake();
            Refresh();
        }

        protected override void ButtonAction()
        {
            // Each group flips independently, so groups that start in different states stay
            // different after the click.
            _groups.ForEach(a =>
            {
                _soundManager.SwitchSoundGroupState(a);
            });
            
            Refresh();
        }

        private void Refresh()
        {
            // With no groups configured, the icons keep whatever state the scene gave them.
            if (_groups.IsNullOrEmpty())
            {
                return;
            }
            
            bool state = _soundManager.GetSoundGroupState(_groups[0]);
            
            _activatedSprite.ForEach(a =>
            {
                a.SetActive(state);
            });
            
            _deactivatedSprite.ForEach(a =>
            {
                a.SetActive(!state);
            });
        }
    }
}
