/*
 * Creates popup screens from data in a Resources JSON config. The constructor loads the list of
 * PopupData. When Zenject runs Initialize, the factory registers itself with PopupManager.
 * PopupManager then calls GetPopupData to look up an id and Create to instantiate the prefab.
 */
#region

using System.Collections.ObjectModel;
using System.Linq;
using Common.Utils;
using UnityEngine;
using Zenject;

#endregion

public class PopupFactory : IInitializable
{
    #region Inject

    [Inject]
    protected readonly DiContainer _diContainer;

    [Inject]
    protected readonly PopupManager _popupManager;

    #endregion

    #region Fields

    protected readonly ReadOnlyCollection<PopupData> _data;

    #endregion

    #region Constructors

    public PopupFactory()
    {
        // Loads the config once per factory instance. Popups added to the JSON later are not seen
        // by this factory.
        _data = FileManager.LoadFromResources<ReadOnlyCollection<PopupData>>("Configs/PopupsConfig.json");
    }

    #endregion

    #region Methods

    public void Initialize()
    {
        _popupManager.RegisterFactory(this);
    }

    /// <summary>
    /// Returns the first entry whose PopupId matches, or null with a warning. ShowPopup stops when
    /// it gets null.
    /// </summary>
    public PopupData GetPopupData(PopupId popupId)
    {
        var popupData = _data.FirstOrDefault(a => a.PopupId == popupId);
        if (popupData == null)
        {
            Debug.LogWarningFormat(
                "Popup with id: {0} not found in dictionary",
                popupId.ToString()
            );
        }

        return popupData;
    }

    /// <summary>
    /// The prefab is instantiated through the DiContainer under PopupManager's transform, so the
    /// screen's [Inject] fields are filled. Extra args are passed as injection arguments. Returns
    /// null with a warning when the prefab has no AbstractPopupScreen.
    /// </summary>
    public virtual AbstractPopupScreen Create(
        PopupData popupData,
        params object[] args
    )
    {
        var popup =
            _diContainer
               .InstantiatePrefabResourceForComponent<AbstractPopupScreen>(
                    popupData.ResourcesPath,
                    _popupManager.transform,
                    args
                );
        if (popup == null)
        {
            Debug.LogWarningFormat(
                "Popup with id: {0} AbstractPopupScreen component not found with path: {1}",
                popupData.PopupId.ToString(), popupData.ResourcesPath
            );
        }

        return popup;
    }

    #endregion
}
