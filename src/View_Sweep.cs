/*
 * Sweep panel for one stage: it shows remaining sweeps, the cooldown, the player's order count and
 * gathered rewards, and repeats sweeps through server round trips. initView_Sweep requests check
 * data; check and reset responses go to checkFinish, and execute responses go to executeFinish,
 * which restarts autoSweep while sweeps, orders and stage room remain. FixedUpdate counts the
 * cooldown down locally between responses. Stopping or closing runs the upgrade tip, new function
 * tip and reward pop-up in turn; closing only finishes in showReward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class View_Sweep : BaseView
{
		public UILabel labelSweepCount;
	
		public UILabel labelOrder;
	
		public UILabel labelCDTime;//cd时间
	
		public UILabel labelPrestige;//声望
	
		public UILabel labelMoney;//金钱
	
		public UILabel labelExp;//熟练度
	
		public UILabel labelSweepNumber;
	
		public SliderController sliderSweep;
	
		public GameObject introducePart;
	
		public GameObject rewardPart;
	
		public GameObject startButton;
	
		public GameObject stopButton;
	
		public GameObject rewardFlyPos;
	
		private int stageID;
	
		/// <summary>
		/// Sweeps usable now, derived from the cooldown in fillSweepState and refreshTime.
		/// </summary>
		private int availableCount=0;
	
		private bool isAutoSweeping = false;
	
		//扫荡次数
	
		private int sweepNumber = 0;
	
		private int totalPrestige = 0;
	
		private int totalMoney = 0;
	
		private int totalExp = 0;
	
		/// <summary>
		/// Set by closeView so that showReward, at the end of the tip chain, calls base.closeView.
		/// </summary>
		private bool isClosing=false;
	
		/// <summary>
		/// Milliseconds gathered since the last refreshTime.
		/// </summary>
		private long timer = 0;
		
		private bool beginCount=false;
		
		/// <summary>
		/// Remaining cooldown in milliseconds, counted down locally.
		/// </summary>
		private long cdTime;
	
		/// <summary>
		/// Handlers are registered only while enabled, so responses arriving while the panel is
		/// inactive are not handled here.
		/// </summary>
		void OnEnable()
		{
				GameData.singleTon().registerEvent(CommandName.stageSweepCheckData,checkFinish);
				
				GameData.singleTon().registerEvent(CommandName.stageSweepExecuteData,executeFinish);
				
				GameData.singleTon().registerEvent(CommandName.obtainItemMessage,showRewardTip);
				
				GameData.singleTon().registerEvent(CommandName.stageResetSweepData, checkFinish);
				
				GameData.singleTon().registerEvent(CommandName.playerData, refreshOrder);
		}
	
		void OnDisable()
		{
				GameData.singleTon().unregisterEvent(CommandName.stageSweepCheckData,checkFinish);
				
				GameData.singleTon().unregisterEvent(CommandName.stageSweepExecuteData,executeFinish);
				
				GameData.singleTon().unregisterEvent(CommandName.obtainItemMessage,showRewardTip);
				
				GameData.singleTon().unregisterEvent(CommandName.stageResetSweepData, checkFinish);

				GameData.singleTon().unregisterEvent(CommandName.playerData, refreshOrder);
		}
	
		void OnDestroy()
		{
				GameData.singleTon().isSweeping=false;
		}
	
		public void initView_Sweep(int pStageID)
		{
				base.initView();
			
				this.transform.localPosition=new Vector3(0,0,-200);
			
				GameData.singleTon().isSweeping=true;
			
				stageID=pStageID;
			
				introducePart.SetActive(true);
			
				rewardPart.SetActive(false);
			
				refreshOrder();
			
				PopViewManager.showWaiting(true);
			
				StageDataRequester.requestStageSweepCheckData();
			
		}
		
		/// <summary>
		/// Does not close at once: it marks isClosing and starts the tip chain, whose last step
		/// closes the view.
		/// </summary>
		public override void closeView ()
		{
				GameData.singleTon().isSweeping=false;
			
				isClosing=true;
			
				showUpgrade();
		}
	
		private void refreshOrder()
		{
				labelOrder.text = GameData.singleTon().playerData.currentOrder+"/"+GameData.singleTon().playerData.maxOrder;
		}

		void FixedUpdate()
 		{
				if(beginCount)
				{
						// Time.deltaTime inside FixedUpdate is the fixed step, so 0.02 s adds 20
						// ms; fractions of a millisecond are dropped by the cast.
						timer += (int)(Time.deltaTime*1000);
						// Refreshes about once per second of gathered time rather than every step.
						if(timer>=1000)
						{
								refreshTime();
						}
				}
		}
	
		private void refreshTime()
		{
					
				
				// Subtracts all gathered time and clamps at 0; reaching 0 stops the countdown.
				cdTime -= timer;
				cdTime = cdTime <=0 ? 0 : cdTime;

				timer = 0;
				
				if(cdTime == 0)
				{
						beginCount=false;
				}
				
				int _seconds= (int)(cdTime/1000);
			
				int timePerAdd= GameData.singleTon().stageSweepCheckData.cdTimePerAdd/1000;
				
				// Same formula as fillSweepState: with 900 s left, cdTimePerAdd 600000 ms and max
				// 5, (900+599)/600 is 2, leaving 3 sweeps; at 0 s, 599/600 is 0 and all 5 are
				// available.
				availableCount= GameData.singleTon().stageSweepCheckData.maxSweepCount-(_seconds+599)/timePerAdd;
		
				if(availableCount>0)
				{
						labelCDTime.color=Color.green;
						labelSweepCount.color=Color.yellow;
			
				}
				else
				{
						labelCDTime.color=Color.red;
						labelSweepCount.color=Color.red;
				}
				
				labelCDTime.text = UsefulMath.getMinuteTime(cdTime);
				
				labelSweepCount.text=availableCount+"/"+GameData.singleTon().stageSweepCheckData.maxSweepCount;
		}
	
		/// <summary>
		/// Checks in order: sweeps left, then orders, then whether the stage is full; each failure
		/// opens its purchase tip, and success resets the totals and starts autoSweep.
		/// </summary>
		private void excuteSweep()
		{
				if(availableCount>0)
				{	
					if (GameData.singleTon().playerData.currentOrder <= 0)
					{
							PopViewManager.ShowFastBuyOrderTipView(true);
					}
					else
					{
						if(PlayerStageData.isStageFull(stageID))
						{
					
							isAutoSweeping = false;
						
							labelSweepNumber.text=string.Empty;
						
							sweepNumber=0;
						
							PopViewManager.showBuyStageChallengeTipView(stageID,true);
						}
						else
						{
							startButton.SetActive(false);
					
							stopButton.SetActive(true);
				
							totalPrestige=0;
						
							totalMoney=0;

							totalExp=0;

							labelPrestige.text="+"+totalPrestige;
						
							labelMoney.text="+"+totalMoney;
						
							labelExp.text="+"+totalExp;
						
							isAutoSweeping=true;
						
							StartCoroutine("autoSweep");
						}
					}
				}
				else
				{
						isAutoSweeping = false;
						
						labelSweepNumber.text=string.Empty;
				
						sweepNumber=0;
					
						PopViewManager.showBuyStageSweepTipView(stageID,true);
				}
		}
	
		private void stopSweep()
		{
				startButton.SetActive(true);
			
				stopButton.SetActive(false);
			
				isAutoSweeping=false;
			
				labelSweepNumber.text=string.Empty;
			
				sweepNumber=0;
			
				// Stopping also runs the tip chain; isClosing is false here, so the view stays
				// open.
				StopCoroutine("autoSweep");
			
				sliderSweep.setToZero();
			
				showUpgrade();
		}
	
		/// <summary>
		/// One sweep step: after a short delay, if still auto sweeping, it counts the sweep,
		/// animates the slider over 2 seconds, then sends the execute request, whose response
		/// arrives in executeFinish.
		/// </summary>
		IEnumerator autoSweep()
		{
				yield return new WaitForSeconds(0.05f);
			
				if(isAutoSweeping)
				{
						sweepNumber++;
					
						labelSweepNumber.text=string.Format(Localization.instance.Get("Sweep_Number"),sweepNumber);
			
						sliderSweep.slideTo(1,2,0);
					
						yield return new WaitForSeconds(2);
					
						PopViewManager.showWaiting(true);
			
						StageDataRequester.requestStageSweepExecuteData(stageID);
				}
			
				yield return null;
		}
		
		/// <summary>
		/// Handles both check and reset responses; it shows the intro part again and restarts the
		/// countdown from the server value.
		/// </summary>
		private void checkFinish()
		{
			PopViewManager.showWaiting(false);
							
			introducePart.SetActive(true);
			
			rewardPart.SetActive(false);
							
			fillSweepState();
		}
		
		private void executeFinish()
		{
				Debugger.print("sweep finish!!!!!!");
				
				PopViewManager.showWaiting(false);
				
				introducePart.SetActive(false);
				
				rewardPart.SetActive(true);
				
				GameData.singleTon().currentSoundMgr.playSystemSound(SystemSoundType.System_OpenChest);
				
				fillSweepState();
				
				fillReward();
				
				// Continues only while sweeps, orders and stage room all remain; otherwise it
				// stops, and excuteSweep then lands in the branch that opens the matching purchase
				// tip.
				if(isAutoSweeping)
				{
						if(availableCount>0 && GameData.singleTon().playerData.currentOrder>0 && !PlayerStageData.isStageFull(stageID))
						{
								StartCoroutine("autoSweep");
						}
						else
						{
								stopSweep();
							
								excuteSweep();
						}
				}
		}
		
		private void showRewardTip()
		{
				FlyingItem _FlyingItem = NGUITools.AddChild(rewardFlyPos, Resources.Load("UI/Others/FlyingItem") as GameObject).GetComponent<FlyingItem>();
			
				// Only the first item of the message flies.
				_FlyingItem.configFlyingItem(GameData.singleTon().obtainItemMessage.obtainItems[0].itemID);
		}
	
		/// <summary>
		/// Takes the cooldown from the latest check data, recomputes availableCount and starts the
		/// local countdown from it.
		/// </summary>
		private void fillSweepState()
		{
				int _seconds=(int)(GameData.singleTon().stageSweepCheckData.cdTime/1000);
			
				int timePerAdd= GameData.singleTon().stageSweepCheckData.cdTimePerAdd/1000;
				
				availableCount=(int)(GameData.singleTon().stageSweepCheckData.maxSweepCount-(_seconds+599)/timePerAdd);
				
				if(availableCount>0)
				{
						labelCDTime.color=Color.green;
						labelSweepCount.color=Color.yellow;
				}
				else
				{
						labelCDTime.color=Color.red;
						labelSweepCount.color=Color.red;
				}
	
				labelCDTime.text = UsefulMath.getMinuteTime(GameData.singleTon().stageSweepCheckData.cdTime);
				
				labelSweepCount.text=availableCount+"/"+GameData.singleTon().stageSweepCheckData.maxSweepCount;

				cdTime = GameData.singleTon().stageSweepCheckData.cdTime;
				
				beginCount=true;
		}
	
		private void fillReward()
		{
				int _prestige=GameData.singleTon().stageSweepExecuteData.prestige;

				int _money=GameData.singleTon().stageSweepExecuteData.money;

				int _exp=GameData.singleTon().stageSweepExecuteData.exp;
				
				Debugger.print("GameData.singleTon().stageSweepExecuteData.exp :: "+GameData.singleTon().stageSweepExecuteData.exp);
				
				// Each label rolls from the old total to the new one, so the totals are updated
				// only after the rolls start.
				labelPrestige.GetComponent<NumberRoller>().rollNumber(totalPrestige,totalPrestige+_prestige,1,1);
				
				labelMoney.GetComponent<NumberRoller>().rollNumber(totalMoney,totalMoney+_money,1,1);
				
				labelExp.GetComponent<NumberRoller>().rollNumber(totalExp,totalExp+_exp,1,1);
			
				totalPrestige=totalPrestige+_prestige;
			
				totalMoney=totalMoney+_money;
			
				totalExp=totalExp+_exp;
			
		}
		
		/// <summary>
		/// First step of the tip chain: the level-up tip if the guide asks for it, whose close
		/// leads to showNewFunction; otherwise showNewFunction runs directly.
		/// </summary>
		private void showUpgrade()
		{
				Debugger.print("show Upgrade!!!!!");
				UpgradeLevelData _data=GameData.singleTon().upgradeLevelData;
			
				if (GuideMananger.Instance.isShowUpgradeLvTipView) 
			   {
						Debugger.print("before reward show Upgrade!!!!!");
						UpgradeTipView _UpgradeTipView=PopViewManager.showUpgradeLevelTip(_data.Level,_data.hero,_data.gold,_data.silver);
						
						_UpgradeTipView.closeEvent+=showNewFunction;
				}
				else
				{
						showNewFunction();
				}
			
		}
		
		private void showNewFunction()
		{
				Debugger.print("show NewFunction!!!!!");
				NewFunctionTipView _NewFunction=GuideMananger.Instance.ShowCurrentFunction();
				if(_NewFunction==null)
				{
						showReward();
				}
				else
				{
						// Choosing go discards pending battle rewards; closing the tip goes on to
						// showReward, which then shows nothing if they were cleared.
						_NewFunction.goEvent+=clearReward;
						_NewFunction.closeEvent+=showReward;
						
				}
		}
		
		private void clearReward()
		{
				GameData.singleTon().battleRewards.Clear();
		}
		
		private void showReward()
		{
			//根据奖励，弹出窗口
			
			if(GameData.singleTon().battleRewards.Count>0)
			{
					// Merges the items of every ObtainItemMessage in battleRewards into one
					// pop-up; other entries are skipped but still cleared.
					ObtainItemMessage _reward=new ObtainItemMessage();
					
					_reward.obtainItems=new List<ObtainItem>();

					foreach(object _o in GameData.singleTon().battleRewards)
					{

					
							if(_o is ObtainItemMessage)
							{
									foreach(ObtainItem _item in ((ObtainItemMessage)_o).obtainItems)
									{
										Debugger.print("obtain item id ::: "+_item.itemID);
											_reward.obtainItems.Add(_item);
									}
							}
					}
				
					ObtainItemMessage.showObtainItem(_reward,null);
					
					clearReward();
			}
				
			// The view closes here only when the chain started from closeView.
			if(isClosing)
			{
				base.closeView();
			}
		}

	
}
