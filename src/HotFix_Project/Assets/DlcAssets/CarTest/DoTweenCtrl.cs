/*
 * Wraps DOTween calls for fades, color, typed text, moves, rotations, camera field of view and
 * shake; each optional callback runs when its tween completes. One lazily made instance is shared,
 * and it keeps the last racing move tween so that tween can be killed. ShowAwardEffect builds and
 * animates a burst of reward icons.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class DoTweenCtrl
    {
        private static DoTweenCtrl _instance;
        public static DoTweenCtrl Instance
        {
            get
            {
                // Made on first use; later calls return the same object.
                if (_instance == null)
                {
                    _instance = new DoTweenCtrl();
                }
                return _instance;
            }
        }

        //赛车运镜的移动
        private Tween racingTween;

        public void TweenFade(Graphic graphic, float alpha, float dt, Action call = null)
        {
            graphic.DOFade(alpha, dt).OnComplete(() => call?.Invoke());
        }

        public void DoGroupFade(CanvasGroup group, float alpha, float dt)
        {
            group.DOFade(alpha, dt);
        }

        public void DoImageColoe(Image img, Color color, float dt)
        {
            img.DOColor(color, dt);
        }

        public void DoText(Text text, string str, float dt, Action call = null)
        {
            text.DOText(str, dt).OnComplete(() => call?.Invoke());
        }

        public void TweenMove(Transform ts, Vector3 pos, float dt, Action call = null, float delay = 0)
        {
            ts.DOMove(pos, dt).SetDelay(delay).OnComplete(() => call?.Invoke());
        }

        public void TweenRotate(Transform ts, Vector3 euler, float dt, Action call = null)
        {
            ts.DORotate(euler, dt).OnComplete(() => call?.Invoke());
        }

        //移动并转到某个角度
        public void MoveToPos(Transform ts, Vector3 pos, Vector3 euler, Action call = null, float dt = 1f)
        {
            // Move and rotation run together over the same time; the callback hangs on the
            // rotation alone.
            ts.DOMove(pos, dt);
            ts.DORotate(euler, dt).OnComplete(() => call?.Invoke());
        }

        public void KillTween(Transform ts)
        {
            // Stops every tween whose target is this transform.
            ts.DOKill();
        }

        public void TweenCameraFOV(Camera camera, float fov, float dt)
        {
            camera.DOFieldOfView(fov, dt);
        }

        public void TweenshakeRot(Camera camera, Vector3 strength, float dt, Action call = null, float delay = 0)
        {
            camera.transform.DOShakeRotation(dt, strength).SetDelay(delay).OnComplete(() => call?.Invoke());
        }

        //speed: 每秒移动的距离
        public void TweenLocalMoveLine(Transform ts, Vector3 pos, float speed, Action call = null)
        {
            // Duration is distance over speed: 10 units at 5 per second takes 2 seconds; a speed
            // of 0 or less gives duration 0.
            float dt = speed > 0 ? Vector3.Distance(ts.localPosition, pos) / speed : 0;
            // Only the latest racing tween is kept, so TweenRacingKill stops that one and not
            // earlier ones.
            racingTween = ts.DOLocalMove(pos, dt).SetEase(Ease.Linear).OnComplete(() => call?.Invoke());
        }

        public void TweenLocalMoveOutCubic(Transform ts, Vector3 pos, float speed, Action call = null)
        {
            float dt = speed > 0 ? Vector3.Distance(ts.localPosition, pos) / speed : 0;
            racingTween = ts.DOLocalMove(pos, dt).SetEase(Ease.OutCubic).OnComplete(() => call?.Invoke());
        }

        public void TweenRacingKill()
        {
            if (racingTween != null)
            {
                racingTween.Kill();
                racingTween = null;
            }
        }

        //奖励飞行效果：num个图标从startPos散开，再飞到endPos，全部到达后回调
        public void ShowAwardEffect(Vector3 startPos, Vector3 endPos, Transform parent, Sprite sprite, int num, float flyTime = -1, Action call = null)
        {
            // A negative flyTime, the default, means 0.5 seconds.
            if (flyTime < 0)
            {
                flyTime = 0.5f;
            }
            // One counter shared by every icon's completion; the callback runs when the last icon
            // arrives, and never when num is 0 or less.
            int arrived = 0;
            for (int i = 0; i < num; i++)
            {
                GameObject go = new GameObject("AwardEffect");
                go.transform.SetParent(parent, false);
                go.AddComponent<Image>().sprite = sprite;
                // startPos is a world position; the random spread of up to 150 either way is added
                // in the parent's local space.
                go.transform.position = startPos;
                Vector3 spreadPos = go.transform.localPosition + new Vector3(UnityEngine.Random.Range(-150f, 150f), UnityEngine.Random.Range(-150f, 150f), 0);

                Sequence sequence = DOTween.Sequence();
                sequence.Append(go.transform.DOLocalMove(spreadPos, 0.3f));
                // Each icon pauses a little longer than the one before: icon 0 waits 0.5 seconds,
                // icon 9 waits 0.68.
                sequence.AppendInterval(0.5f + i * 0.02f);
                sequence.Append(go.transform.DOMove(endPos, flyTime));
                sequence.OnComplete(() =>
                {
                    UnityEngine.Object.Destroy(go);
                    arrived++;
                    if (arrived == num)
                    {
                        call?.Invoke();
                    }
                });
            }
        }
    }
}
