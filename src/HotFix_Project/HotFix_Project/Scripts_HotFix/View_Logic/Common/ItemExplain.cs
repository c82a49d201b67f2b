/*
 * Shows the string passed to Init in explain_Text; the ok_Button listener registered in Awake
 * destroys this whole GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

// 说明UI
namespace HotFix_Project
{
    public class UIItemExplain : UICtrl
    {
        public override void Awake()
        {
            base.Awake();
            AddButtonListener("ok_Button", OnClose);
        }

        public void Init(string str)
        {
            view["explain_Text"].GetComponent<Text>().text = str;
        }

        private void OnClose()
        {
            Object.Destroy(gameObject);
        }
    }
}
