// Stand-in for the Facebook SDK example scenes' MenuBase (Facebook.Unity.Example): an immediate-mode menu page. This host has no IMGUI pointer, so no button reports a click and fields keep their values; results are kept in LastResponse.
using UnityEngine;

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        protected string LastResponse { get; set; }

        protected abstract void GetGui();

        protected void OnGUI()
        {
            GetGui();
        }

        protected bool Button(string label)
        {
            return false;
        }

        protected void LabelAndTextField(string label, ref string text)
        {
        }

        protected void HandleResult(IResult result)
        {
            if (result == null)
                LastResponse = "Null Response";
            else if (!string.IsNullOrEmpty(result.Error))
                LastResponse = "Error Response:\n" + result.Error;
            else if (result.Cancelled)
                LastResponse = "Cancelled Response:\n" + result.RawResult;
            else
                LastResponse = "Success Response:\n" + result.RawResult;
            Debug.Log(LastResponse);
        }
    }
}
