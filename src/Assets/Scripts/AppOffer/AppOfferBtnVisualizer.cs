using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.AppOffer
{
    /// <summary>
    /// Sits on an offer button: shows the app's name and opens its url on click.
    /// </summary>
    public class AppOfferBtnVisualizer : MonoBehaviour
    {
        public Text nameText;

        private AppInfo app;

        public void Init(AppInfo appInfo)
        {
            app = appInfo;
            nameText.text = appInfo.Name;
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            Application.OpenURL(app.Url);
        }
    }
}
