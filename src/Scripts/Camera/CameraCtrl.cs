/*
 * Drives the main camera for a top-down scene: MainCameraController reports touches, drags,
 * inertia and pinch distance through the handlers passed in Awake, and each handler moves
 * Camera.main and then clamps it with CameraBound. Scripted moves place a helper transform,
 * moveGo, on the ground point under the screen centre, parent the camera to it and move that
 * helper, so the camera keeps its offset. Touch stays disabled until such a move ends. FollowTo
 * instead tracks a target with a fixed offset in Update and takes priority over the smooth move.
 * cameraY holds the height that every clamp restores.
 */
using DG.Tweening;
using UnityEngine;
using System;

namespace HotFix_Project
{
    public class CameraCtrl : MonoBehaviour
    {
        public Vector3 startPos;
        public Vector3 startRot;
        public float startFOV;
        /// <summary>
        /// Last FOV requested through ChangeFOVTo or AddFov; it starts at 41 and is the base AddFov
        /// steps from, not a reading of the camera.
        /// </summary>
        float fov;

        [Header("缩放系数")]
        [SerializeField] private float m_scaleMultiple;
        [Header("滑动系数")]
        [SerializeField] private float m_moveMultiple;
        /// <summary>
        /// Despite the names, this pair bounds the camera's world height in ScaleCallBack, and the
        /// minimum is the base height in CameraBound's limits.
        /// </summary>
        public float m_minFieldOfView = 35;
        public float m_maxFieldOfView = 58;

        Transform moveGo;
        LayerMask layerMask;
        public MainCameraController m_cameraCtrl;

        System.Action callBack;

        //普通
        Vector3 cameraVelocity = Vector3.zero;
        /// <summary>
        /// Height the camera is held at; CameraBound writes it back after every move, so drags
        /// along the tilted local z cannot change altitude. Besides Awake, only ScaleCallBack,
        /// OnRacingModel and OnRepairModel change it.
        /// </summary>
        private float cameraY;

        //缓动移动
        private Vector3 targetPos;
        /// <summary>
        /// Set by MoveToBySmoothDamp and cleared by Update once moveGo is within 0.05 of targetPos.
        /// </summary>
        private bool isMoveTime;
        private float moveTime;

        //跟随
        Transform followTarget;
        /// <summary>
        /// Camera offset from moveGo (set in TouchBegin) or from the follow target (set in
        /// FollowTo); Update adds it to the target's position while following.
        /// </summary>
        Vector3 dst;
        float disFollow;
        float followTime;


        private void Awake()
        {

            // Starting transform and FOV are captured before any handler moves the camera; Reset
            // restores only the FOV.
            startPos = Camera.main.transform.position;
            startRot = Camera.main.transform.rotation.eulerAngles;
            startFOV = Camera.main.fieldOfView;
            fov = 41;
            m_cameraCtrl = gameObject.AddComponent<MainCameraController>();
            m_moveMultiple = 0.5f;
            m_minFieldOfView = 35f;
            m_maxFieldOfView = 58f;
            m_scaleMultiple = 1.5f;
            // Bit 9 only: the centre-screen raycasts in ReadyMove and GetMoveGoPos hit colliders
            // on layer 9 alone.
            layerMask = 1 << 9;
            m_cameraCtrl.Init(TouchBegin, TouchEnd, TouchMoveCall, Move, ScaleCallBack);

            cameraVelocity = Vector3.zero;
            cameraY = Camera.main.transform.position.y;
        }

        public void SetCanTouch(bool b)
        {
            m_cameraCtrl.canMove = b;
        }

        public void ChangeFOVTo(float targetNum, float dt)
        {
            // fov records the target at once, before the tween finishes, so a following AddFov
            // steps from the target.
            DoTweenCtrl.Instance.TweenCameraFOV(Camera.main, targetNum, dt);
            fov = targetNum;
        }

        public void AddFov(float targetNum, float dt)
        {
            // Clamped to 30..40: from fov 38, AddFov(5) gives 43, which is clamped to 40;
            // AddFov(-10) from 38 gives 28, which becomes 30.
            fov = fov + targetNum;

            if (fov < 30)
            {
                fov = 30;
            }

            if (fov > 40)
            {
                fov = 40;
            }

            DoTweenCtrl.Instance.TweenCameraFOV(Camera.main, fov, dt);
        }
        public void Reset()
        {
            Camera.main.fieldOfView = startFOV;
        }

        void ScaleCallBack(float distance)
        {
            // Zoom works only in the MAIN state. It moves the camera along its local forward axis
            // instead of changing FOV, and the saved position is put back if Camera.main drops
            // below m_minFieldOfView or m_cameraCtrl.m_camera rises above m_maxFieldOfView (35 and
            // 58 after Awake).
            if (GameDataMgr.Instance == null || GameDataMgr.Instance.gameState != GameState.MAIN) return;
            Vector3 dst = Camera.main.transform.position;
            Camera.main.transform.Translate(new Vector3(0, 0, distance * m_scaleMultiple));
            if (Camera.main.transform.position.y < m_minFieldOfView || m_cameraCtrl.m_camera.transform.position.y > m_maxFieldOfView)
            {
                Camera.main.transform.position = dst;
            }

            cameraY = Camera.main.transform.position.y;
            // Drag speed rises with height: y 35 gives 0.5, y 46.5 gives 0.625 and y 58 gives
            // 0.75.
            m_moveMultiple = 0.5f + ((cameraY - 35) / 23 * 0.25f);
            CameraBound();
        }

        public void MoveTo(Vector3 pos, float dt = 0.5f, Action call = null, float delayCall = 0)
        {

            // The mask and the touch lock from ReadyMove cover the whole tween; the completion
            // callback undoes both and unparents the camera before running call.
            UIMgr.Instance.ShowMask();
            followTarget = null;
            ReadyMove();
            // Tweening moveGo rather than the camera brings the ground point that was under the
            // screen centre to pos, since the camera rides along as a child.
            DoTweenCtrl.Instance.TweenMove(moveGo.transform, pos, dt, () =>
            {
                UIMgr.Instance.HideMask();
                Camera.main.transform.SetParent(null);
                SetCanTouch(true);
                call?.Invoke();
            }, delayCall);
        }

        public void MovePos(Vector3 pos, float dt = 0.5f, Action call = null)
        {
            // Moves the camera itself, with no mask, touch lock or bounds clamp, so the end point
            // is pos exactly as given.
            followTarget = null;
            DoTweenCtrl.Instance.TweenMove(Camera.main.transform, pos, dt, call);
        }

        void TouchBegin()
        {
            // Clears leftover speed so a new touch starts from rest, then refreshes dst as the
            // camera's offset from moveGo.
            m_cameraCtrl.Speed = Vector3.zero;

            if (moveGo == null)
            {
                moveGo = new GameObject("CameraMoveGo").transform;
            }

            moveGo.rotation = Camera.main.transform.rotation;
            dst = Camera.main.transform.position - moveGo.position;
        }

        void TouchEnd()
        {
        }


        void TouchMoveCall(Vector2 direction)
        {
            if (GameDataMgr.Instance == null || GameDataMgr.Instance.gameState != GameState.MAIN)
            {
                return;
            }

            // The drag direction is negated and scaled by the height-based m_moveMultiple, and
            // local z gets 1.5 times the vertical delta; the height change from moving along the
            // tilted axis is undone by CameraBound.
            Vector2 dir = -direction * m_moveMultiple;
            Camera.main.transform.Translate(dir.x, 0, dir.y * 1.5f, Space.Self);

            CameraBound();
        }

        void Move(Vector3 speed)
        {
            // Does nothing for zero speed, and also while touch is locked during scripted moves,
            // so inertia cannot fight them.
            if (Vector3.Magnitude(speed) == 0 || !m_cameraCtrl.canMove) return;
            Camera.main.transform.position -= speed * Time.deltaTime;
            CameraBound();
        }

        /// <summary>
        /// Clamps x and z to a rectangle and forces y to cameraY. In MAIN the rectangle depends on
        /// height: at cameraY 35 it is x 1.7..37, z -52.5..17.8; at 45 it is x 8.4..40.9, z
        /// -55.9..13.3. Other states use a fixed rectangle. Nothing is clamped when
        /// GameMgr.Instance is null.
        /// </summary>
        void CameraBound()
        {
            if (GameMgr.Instance == null)
            {
                return;
            }

            Vector3 tmpPos = Camera.main.transform.position;

            tmpPos.y = cameraY;

            float xMin;
            float xMax;
            float zMin;
            float zMax;

            if (GameDataMgr.Instance.gameState == GameState.MAIN)
            {
                xMin = (1.7f) + ((cameraY - m_minFieldOfView) * 0.67f);
                zMax = ((17.8f) + ((cameraY - m_minFieldOfView) * -0.45f));

                xMax = (37f) + ((cameraY - m_minFieldOfView) * 0.39f);
                zMin = ((-52.5f) + ((cameraY - m_minFieldOfView) * -0.34f));
            }
            else
            {
                xMin = -33.2f;
                zMax = -3.5f;

                xMax = -8.6f;
                zMin = -28.6f;
            }

            if (tmpPos.x < xMin)
            {
                tmpPos.x = xMin;
            }
            else if (tmpPos.x > xMax)
            {
                tmpPos.x = xMax;
            }

            if (tmpPos.z < zMin)
            {
                tmpPos.z = zMin;
            }
            else if (tmpPos.z > zMax)
            {
                tmpPos.z = zMax;
            }
            tmpPos.y = cameraY;

            Camera.main.transform.position = tmpPos;
        }

        void ReadyMove()
        {
            if (moveGo == null)
            {
                moveGo = new GameObject("CameraMoveGo").transform;
            }

            followTarget = null;

            RaycastHit hitInfo;
            // Ray from the screen centre, up to 500 units, layer 9 only; on a miss moveGo keeps
            // its last position, and the camera is parented wherever moveGo already is.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0)), out hitInfo, 500, layerMask))
            {
                moveGo.transform.position = new Vector3(hitInfo.point.x, 0, hitInfo.point.z);
            }

            Camera.main.transform.SetParent(moveGo);
            // Touch is locked here and unlocked by the completion path of MoveTo or of the smooth
            // move in Update.
            SetCanTouch(false);
            m_cameraCtrl.Speed = Vector3.zero;
        }

        public Vector3 GetMoveGoPos()
        {
            RaycastHit hitInfo;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0)), out hitInfo, 500, layerMask))
            {
                return new Vector3(hitInfo.point.x, 0, hitInfo.point.z);
            }

            // Returns Vector3.zero when nothing on layer 9 is under the screen centre.
            return Vector3.zero;
        }

        //缓动移动
        public void MoveToBySmoothDamp(Vector3 pos, Action call = null, float smooth_time = 0.15f)
        {
            UIMgr.Instance.ShowMask();
            ReadyMove();
            moveTime = smooth_time;
            targetPos = pos;
            // Stored callback is run once by Update when moveGo arrives, then cleared.
            this.callBack = () =>
            {
                UIMgr.Instance.HideMask();
                call?.Invoke();
            };
            isMoveTime = true;
        }

        //跟随
        public void FollowTo(Transform target, float followspeed = 6)
        {
            SetCanTouch(false);
            Camera.main.transform.SetParent(null);
            followTarget = target;

            // Offset is taken now, so the camera keeps its current distance and direction from the
            // target while following.
            dst = Camera.main.transform.position - target.position;

            // A SmoothDamp time of 0.1 s makes the camera trail the target closely.
            followTime = 0.1f;
        }

        public void StopFollow()
        {
            SetCanTouch(true);
            followTarget = null;
        }

        private void Update()
        {
            // Following wins over a pending smooth move; both share cameraVelocity, so switching
            // between them carries momentum.
            if (followTarget != null)
            {
                Vector3 targetPos = followTarget.position + dst;

                Camera.main.transform.position = Vector3.SmoothDamp(Camera.main.transform.position, targetPos,
                                                            ref cameraVelocity, followTime);
            }
            else
            {
                if (isMoveTime)
                {
                    moveGo.position = Vector3.SmoothDamp(moveGo.position, targetPos,
                               ref cameraVelocity, moveTime);
                    // Arrival within 0.05 ends the move, and CameraBound still runs on each frame
                    // of the move.
                    if ((moveGo.position - targetPos).magnitude <= 0.05f)
                    {
                        isMoveTime = false;
                        Camera.main.transform.SetParent(null);
                        SetCanTouch(true);
                        callBack?.Invoke();
                        callBack = null;
                    }
                    CameraBound();
                }

            }

        }

        public void OnRacingModel()
        {
            Vector3 pos = Camera.main.transform.position;

            // Stores the fixed height 30 in cameraY so later clamps keep it.
            cameraY = 30;

            pos.y = 30;

            Camera.main.transform.position = pos;
        }

        public void OnRepairModel()
        {
            // Reads the height back from the camera so later clamps keep whatever height it has
            // now.
            cameraY = Camera.main.transform.position.y;
        }
    }
}
