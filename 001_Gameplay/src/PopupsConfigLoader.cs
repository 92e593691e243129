/*
 * Reads the popups config JSON from Resources as a list. LoadConfig returns an empty list instead
 * of null when loading yields nothing.
 */
using System.Collections.Generic;
using Common.Utils;

public class PopupsConfigLoader
{
    #region Const

    private const string PopupsConfigFilePath = "Configs/PopupsConfig.json";

    #endregion

    #region Constructors

    public PopupsConfigLoader()
    {
    }

    #endregion

    #region Methods

    public static List<PopupData> LoadConfig()
    {
        return FileManager.LoadFromResources<List<PopupData>>(PopupsConfigFilePath) ?? new List<PopupData>();
    }

    #endregion
}
