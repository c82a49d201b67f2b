/*
 * Racing UI screen base that, on Awake, attaches a RacingCarInfoComponent to its own GameObject
 * and fills that component's fields with children of view, looked up by hierarchy path. Event
 * wiring is handed to that component through AddEvent and RemoveEvent, so Awake has to run before
 * either. ShowTeamers redraws a tournament bracket from a RacingData, walking the racing8,
 * racing4, racing2 and racing1 lists in turn. Each teamer slot gets either the player background
 * or the opponent background and name. Close adds a button sound after the base close.
 */
using UnityEngine;
using LitJson;
using System;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// Shared base for racing screens; AddEvent and M_Close are virtual so derived screens can
    /// extend them.
    /// </summary>
    public class RacingUI_Base : UICtrl
    {
        protected Button closeBtn;
        /// <summary>
        /// Null until Awake runs, so AddEvent and RemoveEvent depend on Awake having been called
        /// first.
        /// </summary>
        protected RacingCarInfoComponent carInfoComponent;

        public override void Awake()
        {
            // Called before any lookup below, since all of them read view.
            base.Awake();

            // Added at runtime rather than found, so each Awake call attaches a new instance,
            // which is then filled field by field below.
            carInfoComponent = gameObject.AddComponent<RacingCarInfoComponent>();

            // Each path must match the prefab hierarchy exactly; GetComponent on a child without
            // that component type yields null, which only shows up when the car info component
            // uses the field.
            carInfoComponent.nameText = view["Content/CarInfo/Top/Name/Text"].GetComponent<Text>();
            carInfoComponent.carIcon = view["Content/CarInfo/Top/CarIcon/Image"].GetComponent<Image>();
            // The info button sits under the same Name node as nameText, not under CarIcon.
            carInfoComponent.infoBtn = view["Content/CarInfo/Top/Name/Button"].GetComponent<Button>();
            carInfoComponent.unknownGo = view["Content/CarInfo/Top/CarIcon/Unknown"];
            carInfoComponent.acceSpeedTs = view["Content/CarInfo/Top/ControlInfo/Acce"].transform;
            carInfoComponent.topSpeedTs = view["Content/CarInfo/Top/ControlInfo/TopSpeed"].transform;
            carInfoComponent.ctrlTs = view["Content/CarInfo/Top/ControlInfo/Controll"].transform;
            // Level-up rows follow one layout for PowerSys, Body and Controll, so a change to one
            // row's path usually has to be repeated for the other two.
            carInfoComponent.powerNeedText = view["Content/CarInfo/LvUp/PowerSys/NeedPart/Text"].GetComponent<Text>();
            carInfoComponent.bodyNeedText = view["Content/CarInfo/LvUp/Body/NeedPart/Text"].GetComponent<Text>();
            carInfoComponent.ctrlNeedText = view["Content/CarInfo/LvUp/Controll/NeedPart/Text"].GetComponent<Text>();
            carInfoComponent.powerBtn = view["Content/CarInfo/LvUp/PowerSys/LvupButton"].GetComponent<Button>();
            carInfoComponent.bodyBtn = view["Content/CarInfo/LvUp/Body/LvupButton"].GetComponent<Button>();
            carInfoComponent.ctrlBtn = view["Content/CarInfo/LvUp/Controll/LvupButton"].GetComponent<Button>();
            // Same LvupButton objects as the Buttons above; each level-up button carries both a
            // Button and an ILRIPointerTigger, and both are read from it.
            carInfoComponent.powerPointer = view["Content/CarInfo/LvUp/PowerSys/LvupButton"].GetComponent<ILRIPointerTigger>();
            carInfoComponent.bodyPointer = view["Content/CarInfo/LvUp/Body/LvupButton"].GetComponent<ILRIPointerTigger>();
            carInfoComponent.ctrlPointer = view["Content/CarInfo/LvUp/Controll/LvupButton"].GetComponent<ILRIPointerTigger>();
            // The whole NeedPart node is kept alongside its Text child, so the cost display can be
            // hidden as a unit.
            carInfoComponent.powerNeed = view["Content/CarInfo/LvUp/PowerSys/NeedPart"];
            carInfoComponent.bodyNeed = view["Content/CarInfo/LvUp/Body/NeedPart"];
            carInfoComponent.ctrlNeed = view["Content/CarInfo/LvUp/Controll/NeedPart"];
            // NeedMoney is a child of the level-up button itself, so the price text lives on the
            // button.
            carInfoComponent.powerBtnText = view["Content/CarInfo/LvUp/PowerSys/LvupButton/NeedMoney"].GetComponent<Text>();
            carInfoComponent.bodyBtnText = view["Content/CarInfo/LvUp/Body/LvupButton/NeedMoney"].GetComponent<Text>();
            carInfoComponent.ctrlBtnText = view["Content/CarInfo/LvUp/Controll/LvupButton/NeedMoney"].GetComponent<Text>();
            carInfoComponent.powerProgressText = view["Content/CarInfo/LvUp/PowerSys/Progress/Text"].GetComponent<Text>();
            carInfoComponent.bodyProgressText = view["Content/CarInfo/LvUp/Body/Progress/Text"].GetComponent<Text>();
            carInfoComponent.ctrlProgressText = view["Content/CarInfo/LvUp/Controll/Progress/Text"].GetComponent<Text>();
            carInfoComponent.powerBar = view["Content/CarInfo/LvUp/PowerSys/Progress/Bar"].GetComponent<Image>();
            carInfoComponent.bodyBar = view["Content/CarInfo/LvUp/Body/Progress/Bar"].GetComponent<Image>();
            carInfoComponent.ctrlBar = view["Content/CarInfo/LvUp/Controll/Progress/Bar"].GetComponent<Image>();
            // UnuseBtnGo and MaxBtnGo are siblings of LvupButton and are kept as GameObjects.
            carInfoComponent.powerUnuseBtnGo = view["Content/CarInfo/LvUp/PowerSys/UnuseBtnGo"];
            carInfoComponent.bodyUnuseBtnGo = view["Content/CarInfo/LvUp/Body/UnuseBtnGo"];
            carInfoComponent.ctrlUnuseBtnGo = view["Content/CarInfo/LvUp/Controll/UnuseBtnGo"];
            carInfoComponent.powerMaxGo = view["Content/CarInfo/LvUp/PowerSys/MaxBtnGo"];
            carInfoComponent.bodyMaxGo = view["Content/CarInfo/LvUp/Body/MaxBtnGo"];
            carInfoComponent.ctrlMaxGo = view["Content/CarInfo/LvUp/Controll/MaxBtnGo"];
            carInfoComponent.chooseCarBtn = view["Content/CarInfo/Bottom/ChooseCar"].GetComponent<Button>();
            // Bottom area: vehicle status bar and text, the repair button and its cost, and the
            // choose-car button.
            carInfoComponent.statusBar = view["Content/CarInfo/Bottom/Status/Progress/Bar"].GetComponent<Image>();
            carInfoComponent.statusProgressText = view["Content/CarInfo/Bottom/Status/Progress/Text"].GetComponent<Text>();
            carInfoComponent.repairBtn = view["Content/CarInfo/Bottom/Status/RepairButton"].GetComponent<Button>();
            carInfoComponent.repairUnUseBtnGo = view["Content/CarInfo/Bottom/Status/UnUseBtnGo"];
            carInfoComponent.repairBtnText = view["Content/CarInfo/Bottom/Status/RepairButton/NeedMoney"].GetComponent<Text>();
            // Parent of the status bar and repair controls above, so the whole status block can be
            // toggled through one object.
            carInfoComponent.statusGo = view["Content/CarInfo/Bottom/Status"];
            carInfoComponent.powerInfoBtn = view["Content/CarInfo/LvUp/PowerSys/NameText/Button"].GetComponent<Button>();
            carInfoComponent.bodyInfoBtn = view["Content/CarInfo/LvUp/Body/NameText/Button"].GetComponent<Button>();
            carInfoComponent.ctrlInfoBtn = view["Content/CarInfo/LvUp/Controll/NameText/Button"].GetComponent<Button>();
            // Value texts are children of the same ControlInfo nodes stored as transforms just
            // above.
            carInfoComponent.acceText = view["Content/CarInfo/Top/ControlInfo/Acce/Text"].GetComponent<Text>();
            carInfoComponent.topspeedText = view["Content/CarInfo/Top/ControlInfo/TopSpeed/Text"].GetComponent<Text>();
            carInfoComponent.ctrlText = view["Content/CarInfo/Top/ControlInfo/Controll/Text"].GetComponent<Text>();
            // Stored as the GameObject, not as a RawImage component, unlike the other image
            // fields.
            carInfoComponent.modelImg = view["Content/CarInfo/Top/CarIcon/RawImage"];
        }

        /// <summary>
        /// Only forwards to the car info component; nothing in this class calls it.
        /// </summary>
        protected virtual void AddEvent()
        {
            carInfoComponent.AddEvent();
        }

        /// <summary>
        /// Base cleanup runs before the car info component's own event removal.
        /// </summary>
        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            carInfoComponent.RemoveEvent();
        }

        /// <summary>
        /// The sound plays after the base close, and is requested with false as its second
        /// argument.
        /// </summary>
        public override void Close()
        {
            base.Close();

            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        /// <summary>
        /// Empty hook with no callers here.
        /// </summary>
        protected virtual void M_Close()
        { }

        /// <summary>
        /// Slot objects are found by name built from the round and the index. Round size is the
        /// first number and the list index plus one is the second, so racing8[2], teamer 1 maps to
        /// "Teamer_8_3/Teamer_2". Every RacingTeamData must hold at least two teamers, because j
        /// always runs 0 and 1. Slots past a list's Count are not touched and keep whatever sprite
        /// and text they showed before.
        /// </summary>
        protected void ShowTeamers(RacingData racingData)
        {
            // Looped without a Count check; an empty list simply skips the loop, but the list
            // itself must not be null.
            for (int i = 0; i < racingData.racing8.Count; i++)
            {
                RacingTeamData tmd = racingData.racing8[i];
                for (int j = 0; j < 2; j++)
                {
                    if (tmd.teamers[j].headIndex == 0)//玩家自己
                    {
                        // The player slot gets the player background sprite from the pool and no
                        // name text.
                        view[string.Format("Content/Group/Viewport/Content/Teamer_8_{0}/Teamer_{1}", i + 1, j + 1)].GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Racing/PlayerNameBG1.png");
                        GameObject textGo = view[string.Format("Content/Group/Viewport/Content/Teamer_8_{0}/Teamer_{1}/Text", i + 1, j + 1)];
                        // The text is toggled only when its state differs, so repeated calls leave
                        // an already hidden label alone.
                        if (textGo.activeSelf)
                        {
                            textGo.SetActive(false);
                        }
                    }
                    else
                    {
                        // Any nonzero headIndex counts as an opponent and gets the teamer
                        // background.
                        view[string.Format("Content/Group/Viewport/Content/Teamer_8_{0}/Teamer_{1}", i + 1, j + 1)].GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Racing/TeamerNameBG1.png");
                        GameObject textGo = view[string.Format("Content/Group/Viewport/Content/Teamer_8_{0}/Teamer_{1}/Text", i + 1, j + 1)];
                        if (!textGo.activeSelf)
                        {
                            textGo.SetActive(true);
                        }
                        // The name is rewritten on every call, so a slot whose occupant changes
                        // between calls shows the new name.
                        textGo.GetComponent<Text>().text = tmd.teamers[j].name;
                    }
                }
            }
            // Same pattern for the quarter round under Teamer_4_ names; for example racing4[1]
            // fills Teamer_4_2/Teamer_1 and Teamer_4_2/Teamer_2.
            if (racingData.racing4.Count > 0)
            {
                for (int i = 0; i < racingData.racing4.Count; i++)
                {
                    RacingTeamData tmd = racingData.racing4[i];
                    for (int j = 0; j < 2; j++)
                    {
                        // Same rule as in the first round: headIndex 0 shows the player background
                        // with the label hidden.
                        if (tmd.teamers[j].headIndex == 0)//玩家自己
                        {
                            view[string.Format("Content/Group/Viewport/Content/Teamer_4_{0}/Teamer_{1}", i + 1, j + 1)].GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Racing/PlayerNameBG1.png");
                            GameObject textGo = view[string.Format("Content/Group/Viewport/Content/Teamer_4_{0}/Teamer_{1}/Text", i + 1, j + 1)];
                            if (textGo.activeSelf)
                            {
                                textGo.SetActive(false);
                            }
                        }
                        else
                        {
                            // Opponent slot in the quarter round; the sprite is fetched from the
                            // pool again on each call.
                            view[string.Format("Content/Group/Viewport/Content/Teamer_4_{0}/Teamer_{1}", i + 1, j + 1)].GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Racing/TeamerNameBG1.png");

                            GameObject textGo = view[string.Format("Content/Group/Viewport/Content/Teamer_4_{0}/Teamer_{1}/Text", i + 1, j + 1)];
                            if (!textGo.activeSelf)
                            {
                                textGo.SetActive(true);
                            }
                            textGo.GetComponent<Text>().text = tmd.teamers[j].name;
                        }
                    }
                }
            }
            // Semi round under Teamer_2_ names, with the same per-slot player and opponent
            // handling.
            if (racingData.racing2.Count > 0)
            {
                for (int i = 0; i < racingData.racing2.Count; i++)
                {
                    RacingTeamData tmd = racingData.racing2[i];
                    for (int j = 0; j < 2; j++)
                    {
                        if (tmd.teamers[j].headIndex == 0)//玩家自己
                        {
                            // Player slot of the semi round, handled as in the earlier rounds.
                            view[string.Format("Content/Group/Viewport/Content/Teamer_2_{0}/Teamer_{1}", i + 1, j + 1)].GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Racing/PlayerNameBG1.png");
                            GameObject textGo = view[string.Format("Content/Group/Viewport/Content/Teamer_2_{0}/Teamer_{1}/Text", i + 1, j + 1)];
                            if (textGo.activeSelf)
                            {
                                textGo.SetActive(false);
                            }
                        }
                        else
                        {
                            view[string.Format("Content/Group/Viewport/Content/Teamer_2_{0}/Teamer_{1}", i + 1, j + 1)].GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Racing/TeamerNameBG1.png");

                            GameObject textGo = view[string.Format("Content/Group/Viewport/Content/Teamer_2_{0}/Teamer_{1}/Text", i + 1, j + 1)];
                            if (!textGo.activeSelf)
                            {
                                textGo.SetActive(true);
                            }
                            textGo.GetComponent<Text>().text = tmd.teamers[j].name;
                        }
                    }
                }
            }
            // Final round under Teamer_1_ names; with one team in racing1 only Teamer_1_1 is
            // filled.
            if (racingData.racing1.Count > 0)
            {
                for (int i = 0; i < racingData.racing1.Count; i++)
                {
                    RacingTeamData tmd = racingData.racing1[i];
                    for (int j = 0; j < 2; j++)
                    {
                        if (tmd.teamers[j].headIndex == 0)//玩家自己
                        {
                            // Player slot of the final round, handled as in the earlier rounds.
                            view[string.Format("Content/Group/Viewport/Content/Teamer_1_{0}/Teamer_{1}", i + 1, j + 1)].GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Racing/PlayerNameBG1.png");
                            GameObject textGo = view[string.Format("Content/Group/Viewport/Content/Teamer_1_{0}/Teamer_{1}/Text", i + 1, j + 1)];
                            if (textGo.activeSelf)
                            {
                                textGo.SetActive(false);
                            }
                        }
                        else
                        {
                            view[string.Format("Content/Group/Viewport/Content/Teamer_1_{0}/Teamer_{1}", i + 1, j + 1)].GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Racing/TeamerNameBG1.png");

                            GameObject textGo = view[string.Format("Content/Group/Viewport/Content/Teamer_1_{0}/Teamer_{1}/Text", i + 1, j + 1)];
                            if (!textGo.activeSelf)
                            {
                                textGo.SetActive(true);
                            }
                            // Opponent name in the final round, written on every call like in the
                            // earlier rounds.
                            textGo.GetComponent<Text>().text = tmd.teamers[j].name;
                        }
                    }
                }
            }
        }
    }
}
