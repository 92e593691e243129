/*
 * Rebuilds the version label every time the object is enabled.
 */
using UnityEngine;
using TMPro;
using Zenject;
using Common.ContentService;

public class BuildVersionLabel : MonoBehaviour
{
    [Inject] private readonly IContentService _contentService;
    [SerializeField] private TMP_Text _textMesh;
    
    private void OnEnable()
    {
        string appVersion = string.Format("{0}{1}", Application.version, _contentService.BuildType.ToString().ToLower()[0]);
        string dataVersion = string.Format("{0}{1}", BuildVersionHolder.GetVersion(), Debug.isDebugBuild ? "d" : string.Empty);
        
        // With version 1.4, a build type printing as Release, data version 7 and a debug build,
        // the text is v1.4r(7d).
        _textMesh.text = string.Format("v{0}({1})", appVersion, dataVersion);
    }
}
