/*
 * Detail panel for one service item (SkillItem), shown in one of three layouts chosen by the
 * item's level: 0 is locked, 4 is maxed, and anything else is the level-up layout. Init shows the
 * panel, stores the item, runs InitInfo and registers button and money/popularity listeners. Those
 * events recompute the shared canMoney/canPopularity flags for the current state and refresh the
 * unlock or level-up button. Unlocking or levelling spends money, notifies the item, saves
 * workshop data and reruns InitInfo to switch layouts. MClose removes the listeners, plays the
 * close animation and hides the object after half a second.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
	/// <summary>
	/// 服务项目信息面板
	/// </summary>
	public class SkillItemInfo_UICtrl : UICtrl
	{
		/// <summary>
		/// Bound in Awake; its listener is added on every Init and cleared again in RemoveEvent.
		/// </summary>
		public Button closeBtn;
		//Icon
		Image icon;
		//等级
		Text levelText;
		//描述
		Text desText;
		//名称
		Text nameText;
		/// <summary>
		/// 未解锁样式
		/// </summary>
		GameObject lockedPanel;
		//解锁获取资金
		Text lockedGetMoneyText;
		//解锁服务时间
		Text lockedServiceTimeText;
		//声誉
		Text lockedGetPopularityText;
		//解锁需要声誉
		Text lockedNeedPopularityText;
		//解锁需要资金
		Text lockedNeedMoneyText;
		//解锁按钮
		public Button learningBtn;
		//是否满足解锁的条件，拥有足够的声誉并且拥有足够的钱
		bool canMoney;
		/// <summary>
		/// The unlock and level-up paths both write canMoney and canPopularity, and only the path
		/// matching the current state runs, so the flags always describe the layout on screen.
		/// </summary>
		bool canPopularity;
		/// <summary>
		/// 升级样式UI
		/// </summary>
		GameObject lvUpPanel;
		//当前获取资金
		Text lvGetMoneyText;
		//当前服务时间
		Text lvServiceTimeText;
		//当前声誉
		Text lvGetPopularityText;

		//下级获取资金
		Text nextGetMoneyText;
		//下级声誉
		Text nextGetPopularityText;
		//下级服务时间
		Text nextServiceTimeText;

		//升级服务项目需要声誉
		Text lvNeedPopularityText;
		//升级服务项目需要资金
		Text lvNeedMoneyText;

		//升级服务按钮
		Button levelUpBtn;
		/// <summary>
		/// 满级后面板
		/// </summary>
		GameObject maxPanel;
		//满级获取资金
		Text maxGetMoneyText;
		//满级服务时间
		Text maxServiceTimeText;
		//满级声誉
		Text maxGetPopularityText;
		/// <summary>
		/// 升级服务项目
		/// </summary>
		SkillItem skillItem;

		/// <summary>
		/// Set by InitInfo after the layout is built; the money and popularity handlers use it to
		/// decide which requirement texts and button to refresh.
		/// </summary>
		STATE state;
		//蓝色
		Color colorBlue;

		/// <summary>
		/// Only InitInfo chooses among these three values, by itemData level.
		/// </summary>
		enum STATE
		{
			/// <summary>
			/// 尚未解锁，需要先生意下来
			/// </summary>
			UNLOCK,
			/// <summary>
			/// 已解锁未满级状态
			/// </summary>
			LEVELUP,
			/// <summary>
			/// 已满级状态
			/// </summary>
			MAX,
		}

		/// <summary>
		/// Reused when the prefab already has a Button on BG, otherwise one is added, so clicking
		/// the backdrop closes the panel.
		/// </summary>
		Button bgBtn;
		/// <summary>
		/// These two flags cache whether each button is currently enabled, so SetButtonEnable is
		/// called only when the state changes. They start true, so the first failed check disables
		/// the button.
		/// </summary>
		bool isLearBtn;
		bool isLvupBtn;

		public override void Awake()
		{
			base.Awake();
			bgBtn = view["BG"].GetComponent<Button>();
			if (bgBtn == null)
			{
				bgBtn = view["BG"].AddComponent<Button>();
			}
			//关闭面板按钮
			closeBtn = view["Content/Base/CloseButton"].GetComponent<Button>();
			//图标
			icon = view["Content/Base/IconBG/Icon"].GetComponent<Image>();
			//等级文本
			levelText = view["Content/Base/IconBG/LvText/Text"].GetComponent<Text>();
			//描述信息文本
			desText = view["Content/Base/IconBG/DesText"].GetComponent<Text>();
			//项目名称文本
			nameText = view["Content/Base/NameText"].GetComponent<Text>();
			//服务项目未解锁UI
			lockedPanel = view["Content/Locked"];
			//获取资金文本
			lockedGetMoneyText = view["Content/Locked/Info/GetMoneyText"].GetComponent<Text>();
			//服务时间文本
			lockedServiceTimeText = view["Content/Locked/Info/ServiceTimeText"].GetComponent<Text>();
			//获取声誉文本
			lockedGetPopularityText = view["Content/Locked/Info/GetPopularityText"].GetComponent<Text>();
			//需要声誉文本
			lockedNeedPopularityText = view["Content/Locked/Need/PopularityText"].GetComponent<Text>();
			//需要资金文本
			lockedNeedMoneyText = view["Content/Locked/Need/MoneyText"].GetComponent<Text>();
			//解锁服务项目按钮
			learningBtn = view["Content/Locked/Need/Button"].GetComponent<Button>();
			//服务项目已解锁升级状态
			lvUpPanel = view["Content/LvUp"];
			//当前服务项目获取资金
			lvGetMoneyText = view["Content/LvUp/Info/GetMoneyText"].GetComponent<Text>();
			//当前服务时间
			lvServiceTimeText = view["Content/LvUp/Info/ServiceTimeText"].GetComponent<Text>();
			//当前获取声誉
			lvGetPopularityText = view["Content/LvUp/Info/GetPopularityText"].GetComponent<Text>();
			//需要声誉
			lvNeedPopularityText = view["Content/LvUp/Need/PopularityText"].GetComponent<Text>();
			//需要资金
			lvNeedMoneyText = view["Content/LvUp/Need/MoneyText"].GetComponent<Text>();
			//下级服务项目对应的资金
			nextGetMoneyText = view["Content/LvUp/NextInfo/GetMoneyText"].GetComponent<Text>();
			//下级获取声誉
			nextGetPopularityText = view["Content/LvUp/NextInfo/GetPopularityText"].GetComponent<Text>();
			//升级服务按钮
			levelUpBtn = view["Content/LvUp/Need/Button"].GetComponent<Button>();
			//下级服务时间
			nextServiceTimeText = view["Content/LvUp/NextInfo/ServiceTimeText"].GetComponent<Text>();
			//服务项目满级面板
			maxPanel = view["Content/Max"];
			//满级获取资金
			maxGetMoneyText = view["Content/Max/Info/GetMoneyText"].GetComponent<Text>();
			//满级服务时间
			maxServiceTimeText = view["Content/Max/Info/ServiceTimeText"].GetComponent<Text>();
			//满级获取声誉
			maxGetPopularityText = view["Content/Max/Info/GetPopularityText"].GetComponent<Text>();

			// Parses the hex string into the blue used for the level text of unlocked items.
			ColorUtility.TryParseHtmlString("#0090FF", out colorBlue);

			isLearBtn = true;
			isLvupBtn = true;
		}
		public override void OnDestroy()
		{
			base.OnDestroy();
			// Also removes the listeners when the object is destroyed without MClose, so the
			// EventMgr subscriptions do not outlive the panel.
			RemoveEvent();
		}
		/// <summary>
		/// 关闭面板
		/// </summary>
		public void MClose()
		{
			RemoveEvent();
			// Listeners are removed before the animation, so clicks during the 0.5 s close
			// animation do nothing.
			animator.Play("CloseUI_Item");
			// Refreshes the item's tip in the list so it reflects any unlock or level-up done
			// while the panel was open.
			UpdateItem();
			GameUtils.DelayCall(() =>
			{
				// The deactivation is skipped if the game has left the MAIN state during the
				// delay.
				if (GameDataMgr.Instance.gameState != GameState.MAIN)
				{
					return;
				}
				gameObject.SetActive(false);
			}, 0.5f);
			SoundMgr.Instance.PlaySound("Sounds/Button.wav");
		}
		/// <summary>
		/// 添加按钮回调以及游戏事件
		/// </summary>
		void AddEvent()
		{
			// Each Init calls this, and UnityEvent.AddListener does not check for duplicates,
			// which is why every close path must call RemoveEvent first.
			EventMgr.Instance.AddListener("UPDATE_MONEY", OnUpdateMoney);
			EventMgr.Instance.AddListener("UPDATE_POPULARITY", OnUpdatePopularity);
			//按钮回调
			closeBtn.onClick.AddListener(MClose);
			levelUpBtn.onClick.AddListener(OnLevelUp);
			learningBtn.onClick.AddListener(OnUnlockItem);

			bgBtn.onClick.AddListener(MClose);
		}
		/// <summary>
		/// 移除游戏事件和Button回调
		/// </summary>
		protected override void RemoveEvent()
		{
			base.RemoveEvent();
			closeBtn.onClick.RemoveAllListeners();
			learningBtn.onClick.RemoveAllListeners();
			EventMgr.Instance.RemoveListener("UPDATE_MONEY", OnUpdateMoney);
			EventMgr.Instance.RemoveListener("UPDATE_POPULARITY", OnUpdatePopularity);
			levelUpBtn.onClick.RemoveAllListeners();
			bgBtn.onClick.RemoveAllListeners();
		}
		/// <summary>
		/// 更新服务项目标签信息
		/// </summary>
		void UpdateItem()
		{
			// Forwards to the item so its own marker matches the current money, popularity and
			// level.
			skillItem.UpdateTips();
		}
		#region 升级服务项目
		/// <summary>
		/// 初始化面板
		/// </summary>
		/// <param name="item"></param>
		public void Init(SkillItem item)
		{
			// The object is activated before InitInfo, and the listeners are added after it, so no
			// refresh handler runs on a half-built layout.
			gameObject.SetActive(true);
			skillItem = item;
			InitInfo();
			AddEvent();
			SoundMgr.Instance.PlaySound("Sounds/Button.wav");
		}
        /// <summary>
        /// 初始化信息
        /// </summary>
        void InitInfo()
		{
			//设置图标
			icon.overrideSprite = skillItem.iconSprite;
			//设置服务项目名称
			nameText.text = skillItem.itemName;
			//设置服务项目描述
			desText.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.ItemExplain(skillItem.TYPE, skillItem.index));
			//服务项目等级
			levelText.text = skillItem.itemData?.level.ToString();

			//如果服务项目等级为0，表示未解锁
			if (skillItem.itemData?.level == 0)
			{
				//初始化为未解锁样式UI
				InitLocked();
                // The state is assigned after InitLocked has already set the flags and buttons;
                // the level text then shows a localized not-learned label in red instead of 0.
                state = STATE.UNLOCK;
                levelText.color = GameDataMgr.Instance.redColor;
                levelText.text = LanMgr.Instance.GetStr("未学习");
                return;
			}

			//满级
			if (skillItem.itemData?.level == 4)
			{
				//层级为满级样式
				InitMax();
				// A null itemData matches neither the 0 nor the 4 check, because the lifted
				// comparison is false, so it falls through to the level-up layout.
				state = STATE.MAX;
				levelText.color = colorBlue;
				return;
			}
			//否则是已解锁未满级
			InitLevelUp();
			state = STATE.LEVELUP;
            levelText.color = colorBlue;
        }
		#endregion
		#region 未解锁状态
		/// <summary>
		/// 初始化为解锁状态
		/// </summary>
		void InitLocked()
		{
			//未解锁状态UI的操作
			lockedPanel.SetActive(true);
			//关闭升级和满级UI
			lvUpPanel.SetActive(false);
			// Only one of the three panels is active after this; the other layouts keep the same
			// rule.
			maxPanel.SetActive(false);
			//滋生服务获取资金
			lockedGetMoneyText.text = skillItem.currGetMoney;
			//初始化服务时间
			lockedServiceTimeText.text = skillItem.serviceTime;
			//初始化声誉
			lockedGetPopularityText.text = skillItem.currGetPopularity;
			//初始化需要的声誉
			lockedNeedPopularityText.text = GameUtils.NumToStr(skillItem.needPopularity);
			//初始化需要的资金
			lockedNeedMoneyText.text = GameUtils.ListToStr(skillItem.needMoney);
			// 根据是否置忙颜色需要资金
			UnlockNeedMoney();
			// 根据是否置忙颜色初始化需要的声誉
			UnlockNeedPopularity();
			//是否满足解锁条件，如果满足更换解锁按钮状态
			UpdateLearningBtn();
		}
		/// <summary>
		/// 解锁服务项目
		/// </summary>
		public void OnUnlockItem()
		{
			//如果解锁，符合需要的钱和声誉的条件
			if (canMoney && canPopularity)
			{
				//扣除解锁需要的钱
				GameDataMgr.Instance.myMoney = GameUtils.Sub(GameDataMgr.Instance.myMoney, skillItem.needMoney);
				//通知服务项目，已经解锁可以开始学习了
				skillItem.OnUnlock();
				
				//通知数据管理层，保存服务项目数据
				GameDataMgr.Instance.SaveWorkshopData();
				//重新初始化信息
				InitInfo();
				//播放解锁成功音效
				SoundMgr.Instance.PlaySound("Sounds/Unlock01.wav");
				// InitInfo has already rebuilt the panel for the item's new level, so the failure
				// messages below are skipped.
				return;
			}
			//否则解锁失败，提示信息
			string des = "";
			// The message depends on which flag failed. The flags are those from the last refresh,
			// so they lag behind money changes until an UPDATE event arrives.
			if (!canMoney && canPopularity)
			{
				des = LanMgr.Instance.GetStr("4000000002");
			}
			else if (canMoney && !canPopularity)
			{
				des = LanMgr.Instance.GetStr("4000000010");
			}
			else if (!canMoney && !canPopularity)
			{
				des = LanMgr.Instance.GetStr("4000000009");
			}
			// When both flags are true the method has already returned, so des is always set to
			// one of the three messages here.
			UIMgr.Instance.ShowTips(des);
			SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
		}
		/// <summary>
		/// 监听金钱改变
		/// </summary>
		/// <param name="evt"></param>
		/// <param name="obj"></param>
		void OnUpdateMoney(string evt, object obj)
		{
			// Events arriving while the panel is hidden are ignored; the next Init recomputes
			// everything through InitInfo.
			if (!gameObject.activeSelf)
				return;
			//当学习新的服务项目，检测学习新项目需求的金钱是否满足  
			if (state == STATE.UNLOCK)
			{
				//刷新解锁需要的金钱
				UnlockNeedMoney();
				//刷新解锁按钮状态
				UpdateLearningBtn();
			}
			//判断升级服务项目
			else if (state == STATE.LEVELUP)
			{
				//刷新升级需要的金钱
				LevelNeedMoney();
				//升级升级按钮状态
				UpdateLevelBtn();
			}
		}

		/// <summary>
		/// 监听声誉改变
		/// </summary>
		/// <param name="evt"></param>
		/// <param name="obj"></param>
		void OnUpdatePopularity(string evt, object obj)
		{
			// As with money, the MAX state needs no refresh because it shows no requirements.
			if (!gameObject.activeSelf)
				return;
			//未解锁
			if (state == STATE.UNLOCK)
			{
				//解锁需要声誉
				UnlockNeedPopularity();
				//更新解锁按钮状态
				UpdateLearningBtn();
			}
			//判断升级服务项目
			else if (state == STATE.LEVELUP)
			{
				//刷新升级需要的声誉
				LevelNeedPopularity();
				//升级升级按钮状态
				UpdateLevelBtn();
			}
		}
		/// <summary>
		/// 解锁需要声誉变色
		/// </summary>
		void UnlockNeedPopularity()
		{
			//评价大于或者等于解锁需要声誉
			if (GameDataMgr.Instance.popularity >= skillItem.needPopularity)
			{
				//这是白色
				lockedNeedPopularityText.color = Color.white;
				//默认解锁限制
				canPopularity = true;
			}
			else
			{
				// For example, popularity 120 against a requirement of 100 gives white text and
				// true; 80 gives the shared red and false.
				lockedNeedPopularityText.color = GameDataMgr.Instance.redColor;
				//解锁预期限制
				canPopularity = false;
			}
		}
		/// <summary>
		/// 解锁需要金钱变色
		/// </summary>
		void UnlockNeedMoney()
		{
			//如果解锁需要的钱
			if (GameUtils.Compare(GameDataMgr.Instance.myMoney, skillItem.needMoney))
			{
				//这是白色
				lockedNeedMoneyText.color = Color.white;
				//解锁预期率已解除
				canMoney = true;
			}
			else
			{
				// GameUtils.Compare is treated as true when current money covers needMoney; the
				// colour and canMoney follow that result.
				lockedNeedMoneyText.color = GameDataMgr.Instance.redColor;
				//解锁预期限制
				canMoney = false;
			}
		}
		//限制知道按钮状态
		void UpdateLearningBtn()
		{
			//如果满足金钱和声誉两个条件
			if (canMoney && canPopularity)
			{
				// The button is switched only on a transition, using the isLearBtn cache, so
				// repeated events with the same outcome do not call SetButtonEnable again.
				if (!isLearBtn)
				{
					//按钮设置为开启状态
					GameUtils.SetButtonEnable(learningBtn, true);
					//设置为已经开启
					isLearBtn = true;
				}
			}
			else
			{
				//如果满足了不满足条件，并且按钮状态为开启状态
				if (isLearBtn)
				{
					//设置为不可点击
					GameUtils.SetButtonEnable(learningBtn, false);
					//设置为已经关闭
					isLearBtn = false;
				}
			}
		}
		#endregion
		#region 满级状态
		/// <summary>
		/// 满级样式
		/// </summary>
		void InitMax()
		{
			//隐藏解锁提示框
			lockedPanel.SetActive(false);
			//隐藏升级信息框
			lvUpPanel.SetActive(false);
			//激活满级信息框
			maxPanel.SetActive(true);
			//当前服务项目获取资金
			maxGetMoneyText.text = skillItem.currGetMoney;
			//当前服务时间
			maxServiceTimeText.text = skillItem.serviceTime;
			//当前声誉
			maxGetPopularityText.text = skillItem.currGetPopularity;
		}
		#endregion
		#region 升级状态
		/// <summary>
		/// 已解锁未满级面板
		/// </summary>
		void InitLevelUp()
		{
			//关闭未解锁面板
			if (lockedPanel.activeSelf)
			{
				// Each panel is toggled only when its state differs, and the texts are rewritten
				// on every call, so repeated InitInfo calls after a level-up are harmless.
				lockedPanel.SetActive(false);
			}
			//显示已解锁未满级面板
			if (!lvUpPanel.activeSelf)
			{
				lvUpPanel.SetActive(true);
			}
			//关闭满级面板
			if (maxPanel.activeSelf)
			{
				maxPanel.SetActive(false);
			}
			//当前获取资金
			lvGetMoneyText.text = skillItem.currGetMoney;
			//当前获取声誉
			lvGetPopularityText.text = skillItem.currGetPopularity;
			//初始化升级需要的声誉
			lvNeedPopularityText.text = GameUtils.NumToStr(skillItem.needPopularity);
			//初始化升级需要的资金
			lvNeedMoneyText.text = GameUtils.ListToStr(skillItem.needMoney);
			//下一等级获取资金
			nextGetMoneyText.text = skillItem.nextGetMoney;
			//下一等级声誉
			nextGetPopularityText.text = skillItem.nextGetPopularity;
			// The current and next service times are set side by side so the panel shows the
			// change the upgrade brings.
			lvServiceTimeText.text = skillItem.serviceTime;
			// 下一等级服务时间
			nextServiceTimeText.text = skillItem.nextTime;
			//开启升级按钮
			levelUpBtn.enabled = true;
			//刷新升级需要的钱
			LevelNeedMoney();
			//更新升级需要的声誉
			LevelNeedPopularity();
			//更新升级按钮状态
			UpdateLevelBtn();
		}
		/// <summary>
		/// 升级服务项目
		/// </summary>
		void OnLevelUp()
		{
			//如果满足，升级需要的钱和声誉的条件
			if (canMoney && canPopularity)
			{
				//扣除解锁需要的钱
				GameDataMgr.Instance.myMoney = GameUtils.Sub(GameDataMgr.Instance.myMoney, skillItem.needMoney);
				//禁用升级按钮
				levelUpBtn.enabled = false;
				//通知服务项目升级服务项目等级
				skillItem.LevelUp();
				//通知数据管理层保存服务项目升级信息
				GameDataMgr.Instance.SaveWorkshopData();
				//重新初始化信息
				InitInfo();
				//播放服务项目升级成功的音效
				SoundMgr.Instance.PlaySound("Sounds/LevelUp.wav");
				// OnLevelUp sets levelUpBtn.enabled to false before levelling. InitInfo turns it
				// back on through InitLevelUp if the item is still below level 4. At level 4 the
				// max layout is shown and the level-up button stays disabled.
				return;
			}
			//解锁失败，升级失败
			//提示信息
			string des = "";
			// The messages reuse the same localized keys as unlocking, selected by which flag is
			// false.
			if (!canMoney && canPopularity)
			{
				des = LanMgr.Instance.GetStr("4000000002");
			}
			else if (canMoney && !canPopularity)
			{
				//这是错误提示
				des = LanMgr.Instance.GetStr("4000000010");
			}
			else if (!canMoney && !canPopularity)
			{
				des = LanMgr.Instance.GetStr("4000000009");
			}
			UIMgr.Instance.ShowTips(des);
			SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
		}
		/// <summary>
		/// 服务项目等级需要资金变色
		/// </summary>
		void LevelNeedMoney()
		{
			//如果解锁需要的钱
			if (GameUtils.Compare(GameDataMgr.Instance.myMoney, skillItem.needMoney))
			{
				//这是白色
				lvNeedMoneyText.color = Color.white;
				//预约解除，可以升级
				canMoney = true;
			}
			else
			{
				// Same rule as UnlockNeedMoney, applied to the level-up cost text.
				lvNeedMoneyText.color = GameDataMgr.Instance.redColor;
				//解锁预期限制
				canMoney = false;
			}
		}
		/// <summary>
		/// 服务项目升级需要声誉变色
		/// </summary>
		void LevelNeedPopularity()
		{
			//评价大于或者等于解锁需要声誉
			if (GameDataMgr.Instance.popularity >= skillItem.needPopularity)
			{
				//这是白色
				lvNeedPopularityText.color = Color.white;
				//可以升级
				canPopularity = true;
			}
			else
			{
				// Writes the same shared canPopularity flag as the unlock path.
				lvNeedPopularityText.color = GameDataMgr.Instance.redColor;
				//解锁预期限制
				canPopularity = false;
			}
		}
		//限制知道按钮状态
		void UpdateLevelBtn()
		{
			//如果满足金钱和声誉两个条件
			if (canMoney && canPopularity)
			{
				// Uses its own cache, isLvupBtn, so the unlock and level-up buttons each track
				// their enabled state separately.
				if (!isLvupBtn)
				{
					//按钮设置为开启状态
					GameUtils.SetButtonEnable(levelUpBtn, true);
					//设置为已经开启
					isLvupBtn = true;
				}
			}
			else
			{
				//如果满足了不满足条件，并且按钮状态为开启状态
				if (isLvupBtn)
				{
					//设置为不可点击
					GameUtils.SetButtonEnable(levelUpBtn, false);
					//设置为已经关闭
					isLvupBtn = false;
				}
			}
		}
		#endregion
	}
}
