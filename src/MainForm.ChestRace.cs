/*
 * Automates a game's chest-race ("заруб") and guild-mission routines from the main form by posting
 * form-encoded requests to the game server and driving UI controls. DoChestRace runs on a worker
 * thread started by btnDoChestRace_Click. Each pass reloads the race state, may start a race, runs
 * DoChestRaceTasks for tasks that are not tied to a city, and spends energy on city missions. Its
 * finally block always schedules the next check with the computed checkPeriod. The guild-mission
 * methods share one-shot flags (PrepareGuildMissionInLoop, DoGuildMissionInLoop, DoGuildMission,
 * DoCraftActivate) that a posted uStartFMessage later consumes, and each consumer clears its own
 * flag in a finally block.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;

namespace BossManager
{
	public partial class MainForm : Form
	{
        /// <summary>
        /// Runs one pass over the current race tasks, handling only tasks that are not ready and
        /// have no cityId; city-bound tasks are left to the energy loop in DoChestRace. The action
        /// is picked by task id, and most ids are also gated by their own checkbox. The remaining
        /// amount for a task is target minus progress throughout, e.g. target 3 and progress 1
        /// leaves 2.
        /// </summary>
        public void DoChestRaceTasks()
        {
            foreach(var CurrentTask in chestRace.tasks)
            {
                if( CurrentTask.IsReady )
									continue;

				var TaskInfo = chestRaceInfo.taskInfo[CurrentTask.id];
				var CityId = TaskInfo.cityId;
				// A non-empty cityId marks a task that is completed by spending energy in that
				// city, so it is skipped here.
				if(!String.IsNullOrEmpty(CityId))
					continue;

				var TaskDesc = TaskInfo.description;
                // Each "%" in the description template is replaced with the target count, only for
                // the log line.
                TaskDesc = TaskDesc.Replace("%", CurrentTask.target.ToString() );
				ChestRaceLog(String.Format("Проверяем задание: {0}", TaskDesc), Color.Brown);

				if (CurrentTask.id == 2) // пригласить друзей
				{
					SendPresent();
				}
				else 
				// Нанесите N ударов(а) любым типом коллекционных предметов
				if (CurrentTask.id == 14)
				{
					if (chkDoDamage.Checked)
					{
						if (chkChestRaceStartBoss.Checked)
							StartBossForChestRace();

						string s = cbChestRaceHit.SelectedItem as String;
						if(!String.IsNullOrEmpty(s))
						{
							// Collectible hits other than these three item names are preceded by
							// buying the four spells. currentSpell is then reset to empty before
							// HitBoss is called.
							if(s != "яд" && s != "финка" && s != "самопал")
							{
								// если не яд, финка или самопал - поливаем напалмом
								BuySpell("пах");
								BuySpell("глаз");
								BuySpell("солнышко");
								BuySpell("ухо");
								currentSpell = "";
							} 
						
							HitBoss(currentBoss, s);
						}
					}
				}
				else 
				// 15 — 0/1
				// Сходите в гости (коллайдер) к друзьям. Игроком должны быть положительные эмоции. Задание выполняется при непрерывном нахождении в сети. 
				if (CurrentTask.id == 15)
				{
					if (chkDoCollide.Checked)
					{
						// Sets the collide counter to the number of visits still needed before the
						// collide thread is started.
						nCollideCount.Value = CurrentTask.target - CurrentTask.progress;

						CollideThreadStart(this.Handle);
					}
				}
                else
				// 16 — 0/1
				// Попросите друга помощь в вашем городе. В вашем городе в этот момент должен быть размещен средний или сложный объект и ваш профиль не должен быть закрыт для друзей.
				if (CurrentTask.id == 16)
				{
					if (chkDoAskItems.Checked)
					{
						string uids = "";
						// Joins the uids of the first (target - progress) entries of
						// friendRatingsList with commas, capped at the list size. For example, 2
						// remaining with friends a, b, c gives "a,b". The user name is URL-escaped
						// because it goes into a form body.
						for (int i1 = 0; (i1 < CurrentTask.target - CurrentTask.progress) && (i1 < friendRatingsList.Count) ; i1++)
						{
							if (uids != "") uids += ",";
							uids += friendRatingsList[i1].uid;
						}


						string url = String.Format("http://{0}/prison/universal.php?collectionsRequestFriendsHelp", ip);
						string data = "method=collectionsRequestFriendsHelp&key={0}&user={1}&friends_uids={2}&user_name={3}";
						data = String.Format(data, auth_key, id, uids, Uri.EscapeDataString(userInfo.UserName));
						string response = Post(url, data);

						// The short pause after each request here and below spaces out consecutive
						// server calls.
						Thread.Sleep(200);
					}
				}
                else
				// 17 — 0/1
				// Отправьте коллекционный предмет другу. Коллекционный предмет должен быть не сложным, ваш профиль не должен быть закрыт для просмотра друзьям.
				if (CurrentTask.id == 17)
				{
					if (chkSendItems.Checked)
					{
						// The recipient is the typed uid, or the first friend in friendRatingsList
						// when the box is blank.
						string uid = txtSendItemsTo.Text.Trim();
						if (String.IsNullOrEmpty(uid))
							uid = friendRatingsList[0].uid;

						int nNeed = CurrentTask.target - CurrentTask.progress;

						// Sends one gift per item entry per step, then moves on to the next entry.
						// The local count is decremented to mirror the server. An entry whose
						// count hits zero is removed and i1 is stepped back, so the element that
						// shifts into its slot is not skipped.
						for (int i1 = 0; (i1 < userInfo.collectionsList.Count) ; i1++)
						{
							var item = userInfo.collectionsList[i1];

							if (item.count == 0) continue;

							string url = String.Format("http://{0}/prison/universal.php?collectionsSendGiftToFriend", ip);
							string data = "method=collectionsSendGiftToFriend&key={0}&user={1}&friend={2}&cid={3}&id={4}";
							data = String.Format(data, auth_key, id, uid, item.cid, item.item);
							string response = Post(url, data);

							Thread.Sleep(200);
							item.count--;
							nNeed--;

							// Example: need 3, items A(count 2) and B(count 1). A is sent and
							// drops to 1, then B is sent and removed. The list is now just A at
							// index 0, the loop ends, and 1 is still needed for the next pass.
							if (item.count == 0)
								userInfo.collectionsList.RemoveAt(i1--);
									
							if (nNeed == 0) 
								break;
						}
					}
				}
				else
				// 18 — 0/1
				// Попросите друга помощь в драке. Игроком должны быть положительные эмоции,  ваш профиль не должен быть закрыт для просмотра друзьям.  На момент нажатия кнопки в списке друзей, у вашего друга должен быть исследователь в статусе "война". 
				if (CurrentTask.id == 18)
				{
					if (chkDoAskHelpInBattle.Checked)
					{
						string uids = "";
						for (int i1 = 0; (i1 < CurrentTask.target - CurrentTask.progress) && (i1 < friendRatingsList.Count) ; i1++)
						{
							if (uids != "") uids += ",";
							uids += friendRatingsList[i1].uid;
						}


						string url = String.Format("http://{0}/prison/universal.php?battleRequestFriendsHelp", ip);
						string data = "method=battleRequestFriendsHelp&key={0}&user={1}&friends_uids={2}&user_name={3}";
						data = String.Format(data, auth_key, id, uids, Uri.EscapeDataString(userInfo.UserName));
						string response = Post(url, data);

						Thread.Sleep(200);
					}
				}
                else
				// 19 — 0/1
				// Попросите об участии 5 друзей в постинге к вам
				if (CurrentTask.id == 19)
				{
						// Unlike the other branches, this one has no checkbox and always posts a
						// single logSocialSpam call with count=1.
						string url = String.Format("http://{0}/prison/universal.php?chestRace.logSocialSpam", ip);
						string data = "method=chestRace.logSocialSpam&key={0}&user={1}&count=1&spam=19";
						data = String.Format(data, auth_key, id);
						Post(url, data);
				}
				else
				// 21 — 0/1
				// Проголосуй за награду Анюты. Выбери любую награду в Зале славы в разделе «Голосование»
				if (CurrentTask.id == 21)
				{
					// Voting is delegated to ProcessVote2Queue with the number of votes still
					// needed.
					ProcessVote2Queue(CurrentTask.target - CurrentTask.progress);
				}

            }
        }

	    /// <summary>
	    /// Fetches the player's current energy from the getInfo call. An empty or null response
	    /// yields 0, which makes the energy loops in DoChestRace skip.
	    /// </summary>
	    public int GetEnergy()
	    {
			string url = String.Format("http://{0}/prison/universal.php?getInfo", ip);
			string data = "method=getInfo&key={0}&user={1}";
			data = String.Format(data, auth_key, id);
			string response = Post(url, data);
            if (String.IsNullOrEmpty(response)) return 0;

            var doc = new XmlDocument();
            doc.LoadXml(response);
            int energy = XmlUtil.GetInt(doc, "data/user/energy");
		    return energy;
	    }
	    
		/// <summary>
		/// Worker-thread body for one chest-race check. The do/while loop repeats only when a race
		/// prize was claimed, so that a new race can be started at once. checkPeriod is the delay
		/// in milliseconds until the next scheduled check, and the branches below may shorten it.
		/// The finally block hands that delay to the timer, even on early return or exception.
		/// </summary>
		public void DoChestRace()
		{
			if (nCheckedRacePeriod.Value == 0) nCheckedRacePeriod.Value = 30;

			// The period setting is in minutes, so the default of 30 gives 60000 * 30 = 1,800,000
			// ms.
			int checkPeriod = 60000 * (int)nCheckedRacePeriod.Value;

			try
			{
				// sign and signData are passed by ref to ChestRaceStart and to every
				// ChestRaceClaim call, so they carry over between those calls within one run.
				string sign = "";
				string signData = "";

				RestoreFriendsList();

				// The in-race period is later multiplied by 1000, so the default of 120 is read as
				// seconds.
				if (nInChestRacePeriod.Value == 0) nInChestRacePeriod.Value = 120;
				

				// Returning here still runs the finally block, so the next check is still
				// scheduled.
				if(bMakeCombo)
				{
					return;
				}

				int energy = 0;
				
				do
				{
					bool doCityBefore = false;
                    LoadChestRaceData();
					if (chestRace == null )
					{
						return;
					}
				
                    bool dailyCapReached = false;
                    // Once wins from both sides reach the daily cap, no new race is started. The
                    // next check is moved to just after midnight when that is sooner. For example,
                    // at 23:50 the 600,100 ms to midnight plus 100 ms is below 1,800,000, so
                    // checkPeriod becomes 600,100.
                    if (chestRace.enemyWins + chestRace.todayWinsCount >= chestRaceInfo.dailyCap)
                    {
                        lblChestRaceStatus.Text = String.Format("Превышен дневной лимит на зарубы: {0}", chestRaceInfo.dailyCap);
                        DoEvents();

                        dailyCapReached = true;
                        DateTime dt = DateTime.Now;
                        var timeToTomorrow = (dt.Date.AddDays(1) - dt);
                        if ((int)timeToTomorrow.TotalMilliseconds + 100 < checkPeriod)
                            checkPeriod = (int)timeToTomorrow.TotalMilliseconds + 100;
                        // Если дневной лимит превышен - не зарубаюсь
                    }

					// int.MaxValue from GetTimeToProfit is replaced by a full check period in
					// seconds (e.g. 1800), and 0 means profit is ready now. These same seconds are
					// later compared against 60 * period and multiplied by 1000.
					int timeToProfit = GetTimeToProfit();
					if (timeToProfit == int.MaxValue)
						timeToProfit = 60 * (int)nCheckedRacePeriod.Value;
					else if (timeToProfit != 0)
					{
						lblTimeBeforeProfit.Text = String.Format("Сбор прибыли - в {0}", DateTime.Now.AddSeconds(timeToProfit).ToString("HH:mm:ss"));
					}
					else
					{
						lblTimeBeforeProfit.Text = "Прибыль уже можно собирать.";
					}

					// acceptTS of 0 means no race is accepted. A race is started only when the
					// zone is not rejected and neither optional filter (vote or damage tasks)
					// excludes it.
					if (chestRace.acceptTS == 0 && !dailyCapReached)
					{
						bool CanStartInZone = !chestRace.IsReject;
						CanStartInZone = CanStartInZone && (!chkDoNotStartIfVote2.Checked || !chestRace.IsVote2);
						CanStartInZone = CanStartInZone && (!chkDoNotStartIfDamageNeed.Checked || !chestRace.IsDamageNeed);
						if (CanStartInZone)
						{
							// With "start before profit" checked, the race starts only once profit
							// is collectable, so it can be collected right after the race begins.
							if (!chkStartRaceBeforeProfit.Checked || timeToProfit == 0)
							{
								Thread.Sleep(200);

								// Начинаем заруб
								if (ChestRaceStart(ref sign, ref signData))
								{
									Thread.Sleep(200);
									LoadChestRaceData();
								}

								// Если мы получили задание - выполняем "немедленные" действия
								if (chestRace.acceptTS != 0)
								{ 
									ChestRaceLog("Начали заруб");
									doCityBefore = true;
									SendPresent();
									CollectSigs();

									// Если есть город с прибылью - собираем всю доступную прибыль
									if (chestRace.ExistsCityWithProfit && chkChestRaceCollectProfit.Checked)
									{
										if (timeToProfit == 0)
										{
											// A successful collection changes the profit timer, so
											// it is re-read. Otherwise, when profit is due within
											// one period, the next check is moved to that moment.
											if(CollectProfit())
											{
												Thread.Sleep(200);
												LoadChestRaceData();

												timeToProfit = GetTimeToProfit();
												if (timeToProfit == int.MaxValue)
													timeToProfit = 60 * (int)nCheckedRacePeriod.Value;
											}
										}
										else if (timeToProfit > 0 && timeToProfit < 60 * (int)nCheckedRacePeriod.Value)
										{
											// Сбор прибыли в ближайшей зоне - через некоторое время
											checkPeriod = timeToProfit * 1000;
										}
										Thread.Sleep(200);
									}
								}
								else
								{
									// Не можем начать заруб
									lblChestRaceStatus.Text = "Не удалось начать заруб, просто проходим зоны.";
									DoEvents();
								}
							}
							else
							{
								// не запускаем заруб - если можно собраться прибыль перед проверкой
								if (chkStartRaceBeforeProfit.Checked && timeToProfit > 0 && checkPeriod > timeToProfit * 1000)
								{
									// Проверяем, можно ли собрать прибыль перед проверкой
									checkPeriod = timeToProfit * 1000;
								}

								// Не стартуем заруб - ждем приближения прибыли.
								lblChestRaceStatus.Text = "Не стартуем заруб - ждем приближения прибыли.";
								DoEvents();
							}
						}
						else
						{
							// A race in a rejected zone is waited out until acceptLength + 1
							// seconds after assignTS. If that moment has already passed,
							// checkPeriod is left unchanged.
							var dt = UnixTime(chestRace.assignTS).AddSeconds(chestRaceInfo.acceptLength + 1) - DateTime.Now;
							if (dt.TotalSeconds > 0)
							{
								checkPeriod = (int)(dt.TotalSeconds * 1000);
							}
							lblChestRaceStatus.Text = String.Format("Задание не в той зоне, ждем следующего.");
							DoEvents();
						}
					}

					// Checks a race in progress: a lost race is optionally claimed, otherwise the
					// non-city tasks are run and the state is reloaded to catch a finish that
					// happened meanwhile.
					if (chestRace.acceptTS != 0)
					{
						lblChestRaceStatus.Text = "Проверяем заруб...";
						DoEvents();

						// Если мы начали заруб
						if (chestRace.IsFail)
						{
							// мы проиграли
							ChestRaceLog("Проиграли заруб", Color.Chocolate);
							if (chkClaimChestRace.Checked)
								ChestRaceClaim(ref sign, ref signData);
							Thread.Sleep(200);
							LoadChestRaceData();
						}
						else
						{
							// выполняем действия заруба
							DoChestRaceTasks();
							Thread.Sleep(200);

							// Проверяем - в случае одновременного завершения всех зарубов может потеряться момент окончания.
							LoadChestRaceData();
							Thread.Sleep(200);
							if (chestRace.IsReady || chestRace.IsFail)
							{
								// если завершили - выводим сообщение, закрываем заруб
								ChestRaceLog(chestRace.IsReady ? "Выиграли заруб" : "Проиграли заруб", Color.Chocolate);
								if (chkClaimChestRace.Checked)
									ChestRaceClaim(ref sign, ref signData);
								Thread.Sleep(200);

								LoadChestRaceData();
							}
						}

						// acceptTS returning to 0 means the race was claimed, so the loop restarts
						// to consider a new race.
						if (chestRace.acceptTS == 0)
						{
							ChestRaceLog("Собрали приз за заруб");
							continue;
						}

						// Если есть город с прибылью - собираемся всю её
						if (chestRace.ExistsCityWithProfit && chkChestRaceCollectProfit.Checked)
						{
							if (chestRace.IsFail)
							{
								// мы проиграли
								ChestRaceLog("Проиграли заруб", Color.Chocolate);
								if (chkClaimChestRace.Checked)
									ChestRaceClaim(ref sign, ref signData);
								Thread.Sleep(200);
								LoadChestRaceData();
							}
							else
							{
								if (timeToProfit == 0)
								{
									// Сбор прибыли
									if (CollectProfit())
									{
										Thread.Sleep(200);
										LoadChestRaceData();
									}
								}
								else if (timeToProfit < 60 * (int)nCheckedRacePeriod.Value && timeToProfit > 0)
								{
									// Следующая проверка в зоне с прибылью
									checkPeriod = timeToProfit * 1000;
								}

								Thread.Sleep(200);

								if (chestRace.IsReady || chestRace.IsFail)
								{
									// если завершили - выводим сообщение, закрываем заруб
									ChestRaceLog(chestRace.IsFail ? "Проиграли заруб" : "Выиграли заруб", Color.Chocolate);
									if (chkClaimChestRace.Checked)
										ChestRaceClaim(ref sign, ref signData);
									Thread.Sleep(200);
									LoadChestRaceData();
								}
							}
						}

						if (chestRace.acceptTS == 0)
						{
							ChestRaceLog("Собрали приз за заруб");
							continue;
						}
						// Unchecks the energy-purchase option after a pass with an active race, so
						// energy is bought at most once.
						chkChestRacePuyEnergy.Checked = false; // после одной покупки не покупаем энергию
					}

					// doCityBefore is set only when a race was started in this same pass.
					if (doCityBefore && chestRace.ExistsCityForEnergy)
					{
						UsePresent();
						Thread.Sleep(200);
					}

					if (!chkChestRaceEnergy.Checked)
					{
						// Не делаем никаких миссий
						return;
					}

					// Получаем общее количество энергии и обрабатываем миссии в зоне с темой, которые мы можем выполнить. 
					energy = GetEnergy();
					string sLastProcessedCityName = "";
					bool raceClaimed = false;
					while (chestRace.acceptTS != 0 && energy > 0 && chestRace.ExistsCityForEnergy)
					{
						bool taskHandled = false;
						//Выполняем миссии до тех пор, пока энергия не закончилась
						foreach (var ct in chestRace.tasks)
						{
							var taskInfo = chestRaceInfo.taskInfo[ct.id];
							var cityId = taskInfo.cityId;

							if (String.IsNullOrEmpty(cityId))
								continue;

							if (ct.progress >= ct.target)
                                continue;

							//Выполняем задание

							City city = null;

							var missionsInCity = LoadMissions(cityId, false, ref city);

							// Выбираем первую не выполненную миссию в зоне
							CityInfo.Mission mission = null;
							// Picks the first mission with ticks left, i.e. with allTick -
							// completeTick not equal to 0.
							for (int i = 0; i < missionsInCity.Length; i++)
							{
								int needC = missionsInCity[i].allTick - missionsInCity[i].completeTick;

								if (needC != 0 )
								{
                                    mission = missionsInCity[i];
                                    // When the pick is the final mission with one tick left and
                                    // the task needs fewer than nMinEnergy, the first mission in
                                    // the list is used instead. This keeps the zone from being
                                    // completed.
                                    if( chkDoNotCompleteCity.Checked && needC == 1 && i == missionsInCity.Length - 1 && ct.target - ct.progress < nMinEnergy.Value )
                                    {
                                        // Это последняя не законченная миссия, при заполнении которой 
                                        // выполняется сразу несколько заданий 
                                        mission = missionsInCity[0];
                                        break;
                                    }
                                    break;
								}
								//переходим к следующей
							}


							if (mission == null)
								continue;
							// Marks that some action was attempted, which keeps the outer while
							// loop going.
							taskHandled = true;

							bool MissionDoOk = true;
                            if( city.name != sLastProcessedCityName )
							{
								sLastProcessedCityName = city.name;
								// The zone name is logged once per change of city, and only when
								// there is enough energy for the mission.
								if (energy >= mission.necessaryEnergy)
									ChestRaceLog(String.Format("Выполняем движуху в зоне {0}", city.name), Color.BlueViolet);
							}

							if (chestRace.IsFail)
							{
								// мы проиграли
								ChestRaceLog("Проиграли заруб", Color.Chocolate);
								if (chkClaimChestRace.Checked)
									ChestRaceClaim(ref sign, ref signData);
								Thread.Sleep(200);
								LoadChestRaceData();
							}
							else
							{
								// DoCityAction returns the remaining energy. A false MissionDoOk
								// leaves the foreach, and the while loop then re-checks its
								// conditions.
								energy = DoCityAction(city, mission, energy, ref MissionDoOk);
								if (!MissionDoOk )
								{
									break;
								}
								Thread.Sleep(200);

								LoadChestRaceData();

								if (chestRace.IsReady || chestRace.IsFail)
								{
									// если завершили - выводим сообщение, закрываем заруб
									ChestRaceLog(chestRace.IsReady ? "Выиграли заруб" : "Проиграли заруб", Color.Chocolate);
									if (chkClaimChestRace.Checked)
										ChestRaceClaim(ref sign, ref signData);
									Thread.Sleep(200);
									LoadChestRaceData();
								}
							}
							// Both outcomes break after one action. Only a claimed prize (acceptTS
							// back to 0) sets raceClaimed, which restarts the outer loop.
							if (chestRace.acceptTS != 0)
							{
								break;
							}
							else
							{
								ChestRaceLog("Собрали приз за заруб");
								raceClaimed = true;
								break;
							}

						}

						if (raceClaimed || !taskHandled)
							break;
					}
					if (raceClaimed)
						continue;
					break;

				} while (true);

				// While a race is still active, the next check uses the shorter in-race period in
				// seconds instead of the minute-based period.
				if (chestRace.acceptTS != 0)
				{
					checkPeriod = (int)nInChestRacePeriod.Value * 1000;
				}


				string sLastProcessedCityName2 = "";
				// Without an active race, leftover energy is spent on ordinary city missions one
				// action per pass, unless missions are left to normal processing. The loop ends
				// when energy reaches 0 or no city offers a usable mission.
				while (chestRace.acceptTS == 0 && energy > 0 && !chkDoMissionAsNormal.Checked)
				{
					// фейл, зарнувщись при наличии энергии. корректируем время до опроса зарубов
					// обрабатываем оставшиеся ресурсы в обычных миссиях
					bool cityProcessed = false;
					foreach (City city in cbCities.Items)
					{
                        // With the "good zones only" option, cities whose id appears in
                        // ChestRaceReject are skipped.
                        if (ChestRaceReject.IndexOf(city.id) >= 0 && chkDoMissionsOnlyGood.Checked)
                            continue;
						City city1 = null;
						var missions = LoadMissions(city.id, false, ref city1);
                        // A null mission list is retried once before the city is skipped.
                        if (missions == null) missions = LoadMissions(city.id, false, ref city1);
                        if (missions == null) continue;

						CityInfo.Mission mission = null;
						bool skipCity = false;
						for (int i = 0; i < missions.Length; i++)
						{
							int needC = missions[i].allTick - missions[i].completeTick;

							if (needC != 0)
							{
								// A city whose only unfinished mission is the last one with one
								// tick left is skipped, so no zone gets completed here.
								if(needC == 1 && i == missions.Length - 1)
								{
									skipCity = true;
									break;
								}
								
								mission = missions[i];
								break;
							}
							//переходим к следующей
						}

						if (skipCity || mission == null)
							continue;

						bool MissionDoOk = true;
						if (city.name != sLastProcessedCityName2)
						{
							sLastProcessedCityName2 = city.name;
							if(energy >= mission.necessaryEnergy)
								ChestRaceLog(String.Format("Выполняем движуху в зоне {0}", city.name), Color.BlueViolet);
						}
						energy = DoCityAction(city, mission, energy, ref MissionDoOk);
						cityProcessed = true;
						break;
					}
					if (!cityProcessed)
						break;
				}
			}
			catch (Exception ex)
			{
				OnThreadException(ex, "DoChestRace");
			}
			finally
			{
				// Runs after every exit path: it refreshes parameters and missions, shows the next
				// check time, re-arms the timer with checkPeriod and re-enables the button.
				AddFileLog("Завершение проверки зарубов");
				
				ThreadRefreshParam(this.Handle);
				ThreadLoadMissions(this.Handle);

				var dt = DateTime.Now.AddMilliseconds(checkPeriod);
				lblChestRaceStatus.Text = "";
				lblNextCheck.Text = String.Format("Следующая проверка в {0}", dt.ToString("HH:mm:ss"));
				ThreadStartChestRaceTimer(this.Handle, checkPeriod);
				btnDoChestRace.Enabled = true;

				AddLog("Проверка зарубов завершена", Color.Gray);
			}
		}

		/// <summary>
		/// Starts a chest-race check on a new background thread unless one is still running. The
		/// button and timer are disabled here and re-armed by the finally block of DoChestRace.
		/// </summary>
		private void btnDoChestRace_Click(object sender, EventArgs e)
		{
			if (trChestRace != null && trChestRace.IsAlive)
				return;

			// Если запустили проверку зарубов - не надо запускать новую. Новая будет запущена после окончания текущей
			btnDoChestRace.Enabled = false;
			chestRaceTimer.Stop();

			trChestRace = new Thread( new ThreadStart(this.DoChestRace));
            AddFileLog("Начали проверку заруба");
			trChestRace.Start();
		}


		/// <summary>
		/// Reloads only the list that belongs to the currently selected guild tab.
		/// </summary>
		private void btnRefreshGuildList_Click(object sender, EventArgs e)
		{
			if(object.ReferenceEquals(tabGuild.SelectedTab, tabPage10))
				LoadGuildList();
			else
			if (object.ReferenceEquals(tabGuild.SelectedTab, tabPage11))
				LoadGuildRequestsList();
			else
			if (object.ReferenceEquals(tabGuild.SelectedTab, tabPage12))
				LoadAnotherGuildList();
		}

		/// <summary>
		/// Logs into VK on first use, then compares guild members with the members of the given
		/// group. Guild rows whose uid is not in the group are recoloured, and the number that are
		/// in the group is reported.
		/// </summary>
		private void btnCheckGuldmembersInGroup_Click(object sender, EventArgs e)
		{
			if (!isVKLogin)
				isVKLogin = VKAPI.Login();
			
			if (!isVKLogin) return;

			var users = VKAPI.getGroupMembers(txtGroupForGuildCheck.Text.Trim());

			if (users == null) return;

			// Dictionary.Add throws on a repeated uid, so the group member list is expected to
			// hold each uid once.
			Dictionary<string, VKAPI.UserInfo> d = new Dictionary<string, VKAPI.UserInfo>();
			foreach (var user in users)
			{
				d.Add(user.uid, user);
			}

			int nCountInGroup = 0;
			foreach (ListViewItem lvi in lstGuildList.Items)
			{
				UserInfo.PlayerGuild.Member m = lvi.Tag as UserInfo.PlayerGuild.Member;
				if (!d.ContainsKey(m.uid))
				{
					lvi.ForeColor = Color.DarkOliveGreen;
					DoEvents();
				}
				else 
					nCountInGroup++;
			}

			MessageBox.Show( String.Format("в группе {0} бойцов", nCountInGroup), "BM", MessageBoxButtons.OK, MessageBoxIcon.Information );
		}

		/// <summary>
		/// Reports whether the cooldown of buff "16" is over. A missing buff or a cooldown
		/// timestamp in the past means ready. Otherwise seconds gets the remaining time plus 2 and
		/// dt the ready time; for example, 90.4 s left gives 92.
		/// </summary>
		private bool IsItemsReady(ref int seconds, ref DateTime dt)
		{
			seconds = 0;
			if (!userInfo.playerBuffs.ContainsKey("16"))
				return true;
			var pb16 = userInfo.playerBuffs["16"];
			dt = UnixTime(pb16.cd_ts);
			if(dt < DateTime.Now)
				return true;
			TimeSpan ts = dt.Subtract(DateTime.Now);
			seconds = (int)ts.TotalSeconds + 2;
			return false;
		}

		/// <returns>Если выполнять дальше бессмысленно - false</returns>
		public bool PrepareBossQueueForGuildMission(int BossHealRemaining)
		{
			try
			{
				var GuildMission = GetGuildMission();

				if (!PrepareGuildMissionInLoop)
					return true;

				ThreadAddLog(this.Handle, String.Format("Готовим список нападений для выполнения миссии"), Color.Chocolate);
				if (GuildMission.chkClearQueueBefore)
				{
					listBox1.Items.Clear();
				}
			
				if (GuildMission.chkAddRecidivistsToQueue)
				{
					btnLoadAttackForMissionList_Click(this, EventArgs.Empty);
				}

				if(
					!String.IsNullOrEmpty(currentBoss) 
					&& !IsRecidivist(currentBoss)
					&& GuildMission.chkRetreatBattle 
					&& BossHealRemaining > GuildMission.nRetreatBattleLevel
					)
				{
					RetreatBattle(false);
					return false;
				}

				return true;
			}
			finally
			{
				PrepareGuildMissionInLoop = false;
				btnPrepareBossList.Enabled = true;
			}
		}

		/// <summary>
		/// One-shot step gated by DoGuildMissionInLoop, which the finally block clears. Queues the
		/// configured boss, matched by name with the first hit winning, only when no boss is
		/// current. DoGuildMission is set either way, so ProcessGuildMission runs even when nothing
		/// was queued.
		/// </summary>
		public void AddBossInQueueForGuildMission(int BossHealRemaining)
		{
			try
			{
				if (!DoGuildMissionInLoop)
					return;

				var GuildMission = GetGuildMission();
				if (GuildMission.chkGuildMissionBoss
					&& !String.IsNullOrEmpty(GuildMission.cbGuildMissionBoss)
					)
				{
					BossInfo bi = null;
					foreach (var b in BossInfoList)
					{
						if (b.Value.name == GuildMission.cbGuildMissionBoss)
						{
							bi = b.Value;
							break;
						}
					}

					if (bi != null && String.IsNullOrEmpty(currentBoss))
					{
						listBox1.Items.Add(new BossQueue(bi));
					}
				}

				DoGuildMission = true; // запутано, но интуититивно. Смысл в том, что даже если не добавили боссов - всё равно выполнить  
			}
			finally
			{
				DoGuildMissionInLoop = false;
			}
		}

		/// <summary>
		/// Shows a notification for the latest post on the guild group's wall, and only once per
		/// new message id, since lastMsgId remembers the last one seen. With the raid-only option
		/// the check runs only during raid time. Without a VK login it warns instead.
		/// </summary>
		public void ProcessGuildWallCheck()
		{
			if (chkCheckGuildWallInRaid.Checked && !IsRaidTime)
				return;

			if (!isVKLogin)
			{
				notifyIconBM.Tag = null;
				notifyIconBM.ShowBalloonTip(10000, "BM: " + userInfo.VKName, "Нет авторизации ВК. Зайдите на закладку \"Друзья\"", ToolTipIcon.Warning);
				return;
			}

			// The return value of this call is not used.
			VKAPI.wallGetLastMyMessage(txtGroupForGuildCheck.Text, id);

			string msgTitle = "";
			string msgId = "";
			var wallMsg = VKAPI.wallGetLastMessage(txtGroupForGuildCheck.Text, ref msgTitle, ref msgId);
			if (msgId == lastMsgId)
				return;
			lastMsgId = msgId;

			if (!String.IsNullOrEmpty(wallMsg))
			{
				notifyIconBM.Tag = msgId;
				ThreadAddLog(this.Handle, "Новое сообщение на стене закрытой группы бригады!", Color.DarkGoldenrod);
				notifyIconBM.ShowBalloonTip(100000, msgTitle, wallMsg, ToolTipIcon.Warning);
			}
		}

		/// <summary>
		/// Carries out the guild mission's hits when DoGuildMission is set, and the finally block
		/// clears it again. With the craft boost active (buff "16" used successfully), it uses the
		/// hit1 and hit4 rules, otherwise profile 2 and hit2. Damage from every HitBoss call is
		/// summed into nGuildMissionDamage for the wall message and the log.
		/// </summary>
		public void ProcessGuildMission()
		{
			if (!DoGuildMission) return;

			var GuildMission = GetGuildMission();

			int nGuildMissionDamage = 0;
			
			try
			{
				bool Crafted = false;
				int g = 0;
				string sHit;

				// Если надо включить ЗШ - включаем 
				if (DoCraftActivate)
				{
					if (GuildMission.chkGuildMissionItemsProfile1 && !String.IsNullOrEmpty(GuildMission.cbGuildMissionItemsProfile1))
					{
						// Активируем профиль до удара ЗШ
						sHit = GuildMission.cbGuildMissionItemsProfile1;
						if (SetCraftSlots(sHit))
						{
							SaveCraftSlots(true);
							ThreadAddLog(this.Handle, String.Format("Установили профиль {0}", sHit));
						}
						else
							ThreadAddLog(this.Handle, String.Format("Не удалось установить профиль {0}", sHit));
					}

					ThreadAddLog(this.Handle, String.Format("Активируем усиление ЗШ."));
					Crafted = UseBuff("16");
				}

				// Нужно ли атаковать?
				bool DoAttack = false;

				// Если надо включить другой баф - включаем
				if (GuildMission.chkGuildBuffs && !String.IsNullOrEmpty(GuildMission.cbGuildBuffs))
				{
					UseBuff(GuildMission.cbGuildBuffs);
				}

				RestoreFriendsList();

				if (Crafted)
				{
					// Наносим удары под ЗШ
					sHit = GuildMission.cbGuildMissionHit1;
					if (!String.IsNullOrEmpty(sHit))
					{
						int count = (int)GuildMission.nGuildMissionHit1;

						// A count of exactly 5 is sent as one 5-hit call, and any other count as
						// that many single-hit calls.
						if (count == 5)
						{
							// Несколько ударов под 16
							HitBoss(currentBoss, sHit, 5, ref g);
							nGuildMissionDamage += g;
						}
						else
						{
							for (int n = 0; n < count; n++)
							{
								HitBoss(currentBoss, sHit, 1, ref g);
								nGuildMissionDamage += g;
							}
						}
						DoAttack = true;
					}

					if (GuildMission.chkGuildMissionItemsProfile4 && !String.IsNullOrEmpty(GuildMission.cbGuildMissionItemsProfile4))
					{
						// Если включали ЗШ под профиль - возвращаемся к следующему
						sHit = GuildMission.cbGuildMissionItemsProfile4;
						if (SetCraftSlots(sHit))
						{
							SaveCraftSlots(false);
							ThreadAddLog(this.Handle, String.Format("Установили профиль {0}", sHit));
						}
						else
							ThreadAddLog(this.Handle, String.Format("Не удалось установить профиль {0}", sHit));
					}
					if (GuildMission.chkGuildMissionHit4)
					{
						sHit = GuildMission.cbGuildMissionHit4;
						if (!String.IsNullOrEmpty(sHit))
						{
							// Нажатие на кнопку бьем 1-4 раза.
							int n = (int)GuildMission.nGuildMissionHit4;
							int n3 = n / 100;
							n -= n3 * 100;
							int n2 = n / 10;
							n -= n2 * 10;

							for (int i = 0; i < n; i++)
							{
								HitBoss(currentBoss, sHit, 1, ref g);
								nGuildMissionDamage += g;
								System.Threading.Thread.Sleep(100);
							}
							for (int i = 0; i < n2; i++)
							{
								HitBoss(currentBoss, sHit, 10, ref g);
								nGuildMissionDamage += g;
								System.Threading.Thread.Sleep(100);
							}
							for (int i = 0; i < n3; i++)
							{
								HitBoss(currentBoss, sHit, 100, ref g);
								nGuildMissionDamage += g;
								System.Threading.Thread.Sleep(100);
							}

							DoAttack = true;
						}
					}
				}
				else
				{
					// Профиль 2 применяем только, если ЗШ не сработал под 16
					if (GuildMission.chkGuildMissionItemsProfile2 && !String.IsNullOrEmpty(GuildMission.cbGuildMissionItemsProfile2))
					{
						// Активируем профиль до удара - без него
						sHit = GuildMission.cbGuildMissionItemsProfile2;
						if (SetCraftSlots(sHit))
						{
							SaveCraftSlots(false);
							ThreadAddLog(this.Handle, String.Format("Установили профиль {0}", sHit));
						}
						else
							ThreadAddLog(this.Handle, String.Format("Не удалось установить профиль {0}", sHit));
					}

					if (GuildMission.chkGuildMissionHit2)
					{
						sHit = GuildMission.cbGuildMissionHit2;
						if (!String.IsNullOrEmpty(sHit))
						{
							// Нажатие на кнопку бьем 1-4 раза.
							int n = (int)GuildMission.nGuildMissionHit2;
							int n3 = n / 100;
							n -= n3 * 100;
							int n2 = n / 10;
							n -= n2 * 10;

							for (int i = 0; i < n; i++)
							{
								HitBoss(currentBoss, sHit, 1, ref g);
								nGuildMissionDamage += g;
								System.Threading.Thread.Sleep(100);
							}
							for (int i = 0; i < n2; i++)
							{
								HitBoss(currentBoss, sHit, 10, ref g);
								nGuildMissionDamage += g;
								System.Threading.Thread.Sleep(100);
							}
							for (int i = 0; i < n3; i++)
							{
								HitBoss(currentBoss, sHit, 100, ref g);
								nGuildMissionDamage += g;
								System.Threading.Thread.Sleep(100);
							}

							DoAttack = true;
						}
					}
				}

				// Переключаем профиль нанесения дополнительных ударов
				if (GuildMission.chkGuildMissionItemsProfile3 && !String.IsNullOrEmpty(GuildMission.cbGuildMissionItemsProfile3))
				{
					var p = GuildMission.cbGuildMissionItemsProfile3;
					if (SetCraftSlots(p))
					{
						SaveCraftSlots(false);
						ThreadAddLog(this.Handle, String.Format("Установили профиль {0}", p));
					}
					else
						ThreadAddLog(this.Handle, String.Format("Не удалось установить профиль {0}", p));
        		}

				// Пишем сообщение на стене группы бригады
				if (GuildMission.chkGuildMissionSendMessage) // сообщение
				{
					if (!isVKLogin)
					{
						ThreadAddLog(this.Handle, String.Format("Не могу отправить сообщение на стену. Для авторизации в контакте зайдите на закладку \"Друзья\""));
					}
					else
					{
						if (DoAttack)
						{
							string Damage = nGuildMissionDamage.ToString();
							// The "(damage)" placeholder in the message text is replaced with the
							// summed damage.
							string msg = GuildMission.txtGuildMissionMessageText.Replace("(damage)", Damage);

							VKAPI.wallPostToGroup(txtGroupForGuildCheck.Text, msg);
							ThreadAddLog(this.Handle, String.Format("Послано сообщение в группу бригады."));
						}
						else
							ThreadAddLog(this.Handle, String.Format("Не ударили. Хвастаться нечем."), Color.CornflowerBlue);
					}
				}
			}
			finally
			{
				DoGuildMission = false;

				// Refreshes state after the mission and logs the total damage, even when an
				// exception ends the hits early.
				btRefresh_Click(this, EventArgs.Empty);
				ThreadAddLog(this.Handle, String.Format("Закончили выполнение миссии. Урон {0}хр", nGuildMissionDamage), Color.Chocolate);
			}
		}

		/// <summary>
		/// Prepares a guild mission without hitting anything. It decides whether the craft boost
		/// can be used, waiting for its cooldown when allowed. It then sets DoGuildMissionInLoop
		/// and posts uStartFMessage, so that the boss load and hits happen later through that
		/// message.
		/// </summary>
		private void ExecGuildMission()
		{
			try
			{
				stopGuildMission = false;
				try
				{
					MainForm.GuildMission mission = GetGuildMission();

					ThreadAddLog(this.Handle, String.Format("Начали выполнение миссиий"), Color.Brown);

					// Выполняем миссии.
					// 1. если включен чекбокс ЗШ - дождаться его включения
					// 2 5 удара пока активен буст
					// 3. подготовить список боссов
					// 4. переключить профиль
					// 5. досократь до нужного количества ударов

					if (mission.chkActiveteItems && mission.chkGuildMissionHit1)
					{
						// Надо активировать ЗШ
						int seconds = 0;
						DateTime dt = DateTime.Now;
						// Ready now means the boost will be activated. Otherwise the code waits
						// only when waiting is enabled and the cooldown is shorter than the
						// configured wait in minutes; for example, a 10-minute limit allows up to
						// 599 seconds.
						if (IsItemsReady(ref seconds, ref dt))
						{
							DoCraftActivate = true;
						}
						else
						{
							if (mission.chkGuldMissionWait)
							{
								ThreadAddLog(this.Handle, String.Format("Перезарядка ЗШ в {0} (осталось {1} секунд или {2} минут)", dt, seconds, seconds / 60));

								TimeSpan ts = new TimeSpan(0, 0, seconds);
								if (seconds < (int)mission.nGuildMissionWait * 60)
								{
									// Надо дождаться возможности его активировать
									ThreadAddLog(this.Handle, String.Format("Ждем перезарядки ЗШ {0}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds));

									DateTime dt1 = DateTime.Now;
									DateTime dt2 = dt1.AddSeconds(seconds);

									// Polls every 100 ms and pumps events, so the countdown label
									// updates and a press of "Stop" can set stopGuildMission and
									// end the wait.
									while (DateTime.Now < dt2)
									{
										TimeSpan tsRemaining = dt2.Subtract(DateTime.Now);
										lblGuildMissionTimeToCraft.Text = String.Format("Осталось: {0}:{1:00}:{2:00}", tsRemaining.Hours, tsRemaining.Minutes, tsRemaining.Seconds);
										System.Threading.Thread.Sleep(100);
										DoEvents(); // проверяем - не нажали ли мы кнопку "Остановить"
										if (stopGuildMission)
											break;
									}
									DoCraftActivate = !stopGuildMission; // Если нажали кнопку "Остановить" - мы больше не ждем час. А то это может быть реально долго. 
								}
								else
								{
									ThreadAddLog(this.Handle, String.Format("Невозможно активировать усиление ЗШ в ближайшее время. Перезарядка ЗШ через {0}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds));
								}
							}
						}
					}

					// Если надо активировать ЗШ - запрашиваем информацию о боссе, рейдовых франшизах и так далее
					if ( DoCraftActivate || mission.chkGuildMissionHit2 )
					{
						// The flag is consumed by AddBossInQueueForGuildMission. The message is
						// posted only while btStartF is enabled.
						DoGuildMissionInLoop = true;
						if (btStartF.Enabled)
							// Загружаем босса и запускаем DoGuildMission по окончании обработки.
							PostMessage(this.Handle, uStartFMessage, IntPtr.Zero, IntPtr.Zero);
					}
					else
					{
						ThreadAddLog(this.Handle, "Невозможно нанести урон - ЗШ не готов или не задано правило нанесения урона", Color.Chocolate);

						// здесь нельзя запускать Start2, так как асихронно - следующая миссия может запуститься раньше
						// Сначала нажимаем Обновить, а потом обработчик событий взведет start2
						if (btStartF.Enabled)
							PostMessage(this.Handle, uStartFMessage, IntPtr.Zero, IntPtr.Zero);
					}
				}
				finally
				{
					// Restores the mission buttons and clears the countdown label whatever the
					// outcome.
					btnExecGuildMission.Enabled = true;
					btnGuildMissionStop.Enabled = false;

					lblGuildMissionTimeToCraft.Text = "";
				}
			}
			catch (Exception ex)
			{
				OnThreadException(ex, "ExecGuildMission");
			}
		}

		/// <summary>
		/// Sets the one-shot flag that PrepareBossQueueForGuildMission checks, disables the button
		/// until that method's finally re-enables it, and posts uStartFMessage when btStartF is
		/// enabled.
		/// </summary>
		private void btnPrepareBossList_Click(object sender, EventArgs e)
		{
			PrepareGuildMissionInLoop = true;
			btnPrepareBossList.Enabled = false;
			if (btStartF.Enabled)
				// Загружаем босса и запускаем DoGuildMission по окончании обработки.
			PostMessage(this.Handle, uStartFMessage, IntPtr.Zero, IntPtr.Zero);
		}
	}
}
