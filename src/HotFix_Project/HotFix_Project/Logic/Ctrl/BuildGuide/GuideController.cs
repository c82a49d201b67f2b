/*
 * Animates the values of a cut-out guide mask over a UI target. Guide records the target's center
 * in canvas coordinates and its size, then sets a starting scale and offset. Update advances two
 * separate timers each frame, and Refresh eases the scale toward 1 and the offset toward zero.
 * ResetMask hides the mask and puts every value back to rest.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class GuideController : MonoBehaviour
    {
        //镂空处是否可以点击穿透
        public bool isRaycast;
        GuideType guideType;
        //镂空中心（画布坐标）
        Vector2 center;
        //镂空大小
        Vector2 size;
        //当前缩放
        float currScale = 1;
        //当前平移偏移
        Vector2 currOffset;
        bool isShow;

        float startScale;
        float scaleTime;
        float scaleTimer;
        Vector2 startOffset;
        float moveTime;
        float moveTimer;

        const float moveUpDistance = 300f;

        /// <summary>
        /// Short form with a start scale of 1 and one time for both scale and move, so only the
        /// offset animates.
        /// </summary>
        public void Guide(Canvas canvas, RectTransform target, GuideType guideType, TranslateType translateType = TranslateType.NONE, float time = 1.0f)
        {
            Guide(canvas, target, guideType, 1f, time, translateType, time);
        }

        public void Guide(Canvas canvas, RectTransform target, GuideType guideType, float size, float scaleTime, TranslateType translate, float moveTime)
        {
            this.guideType = guideType;
            center = GetRectPos(canvas, target);
            this.size = new Vector2(target.rect.width, target.rect.height);
            // The size argument is the starting scale, not the hole size. For example, 2 starts
            // the hole at double size and shrinks it to 1 over scaleTime.
            startScale = size;
            this.scaleTime = scaleTime;
            scaleTimer = 0;
            switch (translate)
            {
                case TranslateType.MOVE_UP:
                    // Starts 300 canvas units below the target and slides up to it.
                    startOffset = new Vector2(0, -moveUpDistance);
                    break;
                case TranslateType.TRANS_TO_ZERO:
                    // Center plus this offset is the canvas origin, so as the offset fades the
                    // hole travels from the origin to the target.
                    startOffset = Vector2.zero - center;
                    break;
                default:
                    startOffset = Vector2.zero;
                    break;
            }
            this.moveTime = moveTime;
            moveTimer = 0;
            currScale = startScale;
            currOffset = startOffset;
            isShow = true;
            // Runs at once, so the values hold the start state before the first Update.
            Refresh();
        }

        public void ResetMask()
        {
            isShow = false;
            isRaycast = false;
            center = Vector2.zero;
            size = Vector2.zero;
            currScale = 1;
            currOffset = Vector2.zero;
            // Timers set to their full durations put both progress values at 1, which matches the
            // scale of 1 and the zero offset set above.
            scaleTimer = scaleTime;
            moveTimer = moveTime;
        }

        private void Update()
        {
            if (!isShow)
            {
                return;
            }
            // Timers keep growing after the end, and Refresh clamps the progress, so the values
            // stay at scale 1 and zero offset.
            scaleTimer += Time.deltaTime;
            moveTimer += Time.deltaTime;
            Refresh();
        }

        void Refresh()
        {
            // A time of zero or less jumps straight to the end and avoids dividing by zero.
            // Example: scaleTime 1, timer 0.25 and startScale 2 give s = 0.25 and a scale of 1.75.
            float s = scaleTime > 0 ? Mathf.Clamp(scaleTimer / scaleTime, 0, 1) : 1;
            currScale = Mathf.Lerp(startScale, 1, s);
            float m = moveTime > 0 ? Mathf.Clamp(moveTimer / moveTime, 0, 1) : 1;
            // The offset decays linearly. For example, a start of (0,-300) with m = 0.5 gives
            // (0,-150).
            currOffset = startOffset * (1 - m);
        }

        Vector2 GetRectPos(Canvas canvas, RectTransform target)
        {
            Vector3[] corners = new Vector3[4];
            // GetWorldCorners fills the corners in the order bottom-left, top-left, top-right,
            // bottom-right.
            target.GetWorldCorners(corners);
            Vector2 pos = Vector2.zero;
            for (int i = 0; i < corners.Length; i++)
            {
                Vector2 screen = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, corners[i]);
                Vector2 local;
                // Each corner goes from world space to a screen point, then to a local point on
                // the canvas RectTransform, using the canvas camera.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), screen, canvas.worldCamera, out local);
                corners[i] = local;
            }
            // x is the midpoint of bottom-left and bottom-right, and y the midpoint of bottom-left
            // and top-left. For example, corner x values of -50 and 50 and y values of 0 and 80
            // give (0, 40).
            pos.x = corners[0].x + (corners[3].x - corners[0].x) / 2;
            pos.y = corners[0].y + (corners[1].y - corners[0].y) / 2;
            return pos;
        }
    }
}
