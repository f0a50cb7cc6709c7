/*
 * Title-screen connector that adds logo and title images and an injected animated title prefab.
 */
using UnityEngine.UI;

namespace States {
    public class TitleStateCommonConnector : TitleStateConnector {
        [UnityEngine.Header("Common Fields")]
        public Image logoImage;
        public Image titleImage;
        public InjectPrefab animatedTitle;
    }
}
