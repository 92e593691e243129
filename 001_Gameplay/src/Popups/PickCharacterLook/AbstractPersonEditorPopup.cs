/*
 * Edits a working copy of a Person's name, sex and look across an ordered chain of editor pages,
 * then hands a new Person to the caller. Zenject injection copies the person and the callback,
 * then links the serialized pages in list order and activates the first. Pages move with
 * GoNextPage and GoBackPage and edit through the Name, Sex and PersonLook setters, each of which
 * raises its change event. CompletePopup builds the result from the current values and closes
 * through PopupManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UserData.Saves;
using Zenject;

namespace Popups.PickCharacterLook
{
    public abstract class AbstractPersonEditorPopup : PopupScreenWindow
    {
        [Inject]
        protected readonly PopupManager _popupManager;
        [SerializeField] private List<AbstractPersonEditorPage> _pagesList = new List<AbstractPersonEditorPage>();

        /// <summary>
        /// Initialised with empty delegates so the setters can invoke them without null checks.
        /// </summary>
        public event Action OnNameChanged = () => { };
        public event Action OnSexChanged = () => { };
        public event Action OnPersonLookChanged = () => { };

        private LinkedList<AbstractPersonEditorPage> _linkedPagesList = new LinkedList<AbstractPersonEditorPage>();
        private LinkedListNode<AbstractPersonEditorPage> _currentPageNode;
        private Action<Person> _completeCallback;
        private string _name;
        private Sex _sex;
        private UserData.PersonLook _personLook;

        /// <summary>
        /// The setter raises OnNameChanged even when the value is unchanged; Sex and PersonLook
        /// behave the same.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnNameChanged();
            }
        }

        public Sex Sex
        {
            get { return _sex; }
            set
            {
                _sex = value;
                OnSexChanged();
            }
        }

        public UserData.PersonLook PersonLook
        {
            get { return _personLook; }
            set
            {
                _personLook = value;
                OnPersonLookChanged();
            }
        }

        /// <summary>
        /// Writes the backing fields directly, so no change events fire while the popup is being
        /// set up.
        /// </summary>
        [Inject]
        protected virtual void InjectionParams(Person person, Action<Person> completeCallback)
        {
            _name = person.Name;
            _sex = person.Sex;
            _personLook = person.PersonLook;
            _completeCallback = completeCallback;
            InitPages();
        }

        private void InitPages()
        {
            // Look pages also get the starting sex cached; every page gets a back-reference and
            // joins the chain in serialized order.
            _pagesList.ForEach(page =>
            {
                var personLookPage = page as AbstractPersonLookPage;

                if (personLookPage != null)
                {
                    personLookPage.SetCachedSex(Sex);
                }

                page.SetPopupController(this);
                _linkedPagesList.AddLast(page);
            });

            // With an empty page list, ActivatePage receives null and no page is activated.
            ActivatePage(_linkedPagesList.First);
        }

        private void DeactivateCurrentPage()
        {
            if (_currentPageNode == null)
            {
                return;
            }

            _currentPageNode.Value.Deactivate();
        }

        private void ActivatePage(LinkedListNode<AbstractPersonEditorPage> newPageNode)
        {
            if (newPageNode == null)
            {
                return;
            }

            _currentPageNode = newPageNode;
            _currentPageNode.Value.Activate();
        }

        /// <summary>
        /// On the last page this does nothing; otherwise the current page is deactivated before the
        /// next is activated.
        /// </summary>
        public void GoNextPage()
        {
            var nextNode = _currentPageNode.Next;

            if (nextNode == null)
            {
                return;
            }

            DeactivateCurrentPage();
            ActivatePage(nextNode);
        }

        public void GoBackPage()
        {
            var prevNode = _currentPageNode.Previous;

            if (prevNode == null)
            {
                return;
            }

            DeactivateCurrentPage();
            ActivatePage(prevNode);
        }

        /// <summary>
        /// The callback is optional; the popup closes whether or not one was given.
        /// </summary>
        public void CompletePopup()
        {
            if (_completeCallback != null)
            {
                _completeCallback(new Person(Name, Sex, PersonLook));
            }

            ClosePopup();
        }

        public void ClosePopup()
        {
            _popupManager.ClosePopup(null);
        }
    }
}
