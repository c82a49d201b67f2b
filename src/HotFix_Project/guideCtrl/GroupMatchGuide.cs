/*
 * Runs a single highlight on group A of the group-match screen for a caller that already has that
 * screen open.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class GroupMatchGuide : GuideCtrl
    {
        public override void Awake()
        {
            base.Awake();
            _TYPE = GUIDE_TYPE.GroupMatch;
        }
        /// <summary>
        /// Sets no StepActions. The caller starts the guide by calling this method with the open
        /// screen. The NPC callback saves isFirstGroupMatch and then closes and hides the guide.
        /// </summary>
        public void GroupGuild(GroupMatch_UICtrl groupMatch)
        {
            string str = "";

            #region 添加提示动
            SetImgFade(maskImg, 0.8f, fadeTime);
            // Group A is found by its hierarchy path inside the screen's view.
            RectTransform rect = groupMatch.view["Content/Group/Viewport/Content/GroupA"].GetComponent<RectTransform>();
            Guide(canvas, rect, GuideType.OUT, 2f, 0.5f, TranslateType.MOVE_UP, 1f);
            str = LanMgr.Instance.GetStr("1010101027");
            ShowNPC(str, () =>
            {
                GameDataMgr.Instance.playerData.guideData.isFirstGroupMatch = true;
                Close();
                Hide();
            }, true,false,float.MaxValue);

            #endregion
        }
    }

}
