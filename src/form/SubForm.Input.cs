/*
 * UpdateScreen runs one input and state step for a SubForm, choosing one of many screens by type_:
 * resident detail pagers, the stage clear tally, party and item editing, shops, composition,
 * ability learning, friend lookup, training boxes and room upgrades. Screens talk through one
 * pattern: a parent builds a child SubForm, stores it in dialog_, fills fields such as value1_,
 * human_ or ary2_, and returns Push(child). When the parent runs again it reads dialog_.type_ and
 * dialog_.result_, acts, and sets dialog_ back to null so the answer is handled once. Children
 * report through result_, where -1 is the usual cancel value, and through fields like human_,
 * page_ or ary3_. Network lookups run on a JThread and report back through threadState_, which is
 * set to 1 before the thread starts, to 2 on success and to 3 on failure. Branches that do not
 * return early end in the shared soft-label checks at the bottom.
 */
using data;
using game;
using java.lang;
using java.util;
using kairo.common.cfg;
using kairo.unity;
using kairo.unity.form;
using kairo.unity.graph;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using system;
using system.friend;
using system.friend.ui;
using system.form;
using system.panel;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Returns what Push, Pop or formMan_.RemoveAllForms returned whenever control moves to
		/// another form, and true otherwise.
		/// </summary>
		private bool UpdateScreen()
		{
			// Type 10 pages through the residents in ary1_, starting at page_, which the list
			// screens below set from their highlighted row before pushing this form.
			if (type_ == 10)
			{
				if (dialog_ != null)
				{
					// A skill list child returns the chosen index in result_, or -1 when closed
					// without choosing, so skillIndex_ only changes on a real pick.
					if (dialog_.type_ == TYPE_SKILL_LIST)
					{
						if (dialog_.result_ != -1)
						{
							human_.skillIndex_ = dialog_.result_;
						}
					}
					else if (dialog_.type_ == 38)
					{
						// The type 38 child toggles Equip and UnEquip on this resident's
						// abilities, so the equipped list and its scroll counters are rebuilt from
						// the resident.
						ary2_ = human_.GetEquipNouryokuList(true);
						touchScroll_ = 0;
						numElements_ = ary2_.Size();
						numMaxElements_ = numElements_;
					}
					// Clearing dialog_ makes sure the returned child's result is applied only
					// once.
					dialog_ = null;
				}
				int oldPage = page_;
				// Adding one modulo int.MaxValue keeps frame_ from overflowing: from int.MaxValue
				// - 1 the next value is 0.
				frame_ = (frame_ + 1) % int.MaxValue;
				if (canvas_.CheckKeyRepeat(KEY_LEFT))
				{
					// Adding Size() before the modulo keeps the index non-negative when stepping
					// back from 0: with 3 residents, page 0 becomes (0 - 1 + 3) % 3 = 2, and
					// stepping right from 2 gives 0.
					page_ = (page_ - 1 + ary1_.Size()) % ary1_.Size();
					human_ = (Human)ary1_.ElementAt(page_);
				}
				else if (canvas_.CheckKeyRepeat(KEY_RIGHT))
				{
					page_ = (page_ + 1 + ary1_.Size()) % ary1_.Size();
					human_ = (Human)ary1_.ElementAt(page_);
				}
				// Any page change reloads the equipped ability list and resets the scroll, so the
				// list never shows the previous resident's entries.
				if (page_ != oldPage)
				{
					ary2_ = human_.GetEquipNouryokuList(true);
					touchScroll_ = 0;
					numElements_ = ary2_.Size();
					numMaxElements_ = numElements_;
				}
				// select_ holds the id of the touched control: 1000 opens the skill list and 2000
				// the type 38 ability screen, both given human_ so they act on the shown resident;
				// 300 flips favorite_.
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					if (select_ == 1000)
					{
						dialog_ = new SubForm(TYPE_SKILL_LIST);
						dialog_.human_ = human_;
						return Push(dialog_);
					}
					if (select_ == 2000)
					{
						dialog_ = new SubForm(38);
						dialog_.human_ = human_;
						return Push(dialog_);
					}
					if (select_ == 300)
					{
						human_.favorite_ = !human_.favorite_;
					}
				}
			}
			else if (type_ == TYPE_NEW_RESIDENT)
			{
				// The new resident screen steps resCom_.seb[8] by one frame per update, as the
				// other result screens below do, and closes on OK.
				apdat_.resCom_.seb[8].Frame();
				frame_ = (frame_ + 1) % int.MaxValue;
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					return Pop();
				}
			}
			// This starts a second if chain, separate from the one above; a form of the types
			// above is also tested against it and then reaches the shared soft-label checks at the
			// end.
			if (type_ == TYPE_FRIEND_INFO)
			{
				int oldPage = page_;
				// A dialog result of 0 is the first button of the confirm dialog pushed for
				// select_ 2000 below; it removes the shown friend.
				if (dialog_ != null && dialog_.result_ == 0)
				{
					// When the removed human sits in party slot 3, that slot is cleared first so
					// the party keeps no reference to a removed human.
					if (apdat_.editResidents_[3] == human_)
					{
						apdat_.editResidents_[3] = null;
					}
					apdat_.RemoveHuman(human_);
					ary1_.RemoveElement(human_);
					// Removing the last friend from a list opened with select_ 2000 closes the
					// form, since no page remains to show.
					if (select_ == 2000 && ary1_.Size() == 0)
					{
						return Pop();
					}
					// Keeps page_ inside the shrunken list: removing the last of 5 entries while
					// on page 4 moves to page 3.
					if (page_ >= ary1_.Size())
					{
						page_ = ary1_.Size() - 1;
					}
					// human_ is moved to the entry now at page_ before closing, so a parent
					// reading human_ sees a remaining friend.
					human_ = (Human)ary1_.ElementAt(page_);
					dialog_ = null;
					return Pop();
				}
				frame_ = (frame_ + 1) % int.MaxValue;
				if (canvas_.CheckKeyRepeat(KEY_LEFT))
				{
					page_ = (page_ - 1 + ary1_.Size()) % ary1_.Size();
					human_ = (Human)ary1_.ElementAt(page_);
				}
				else if (canvas_.CheckKeyRepeat(KEY_RIGHT))
				{
					page_ = (page_ + 1 + ary1_.Size()) % ary1_.Size();
					human_ = (Human)ary1_.ElementAt(page_);
				}
				if (page_ != oldPage)
				{
					ary2_ = human_.GetEquipNouryokuList(true);
					touchScroll_ = 0;
					numElements_ = ary2_.Size();
					numMaxElements_ = numElements_;
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					// Buttons 4000 and 3000 both return result 1; parents such as type 56 treat
					// any result other than -1 as choosing this form's human_.
					if (select_ == 4000)
					{
						result_ = 1;
						return Pop();
					}
					if (select_ == 2000)
					{
						// The farewell question is answered on a later update by the dialog_ check
						// at the top of this branch.
						dialog_ = MakeDialog("お別れしますか？", BUTTONSTR_HAI_IIE);
						return Push(dialog_);
					}
					if (select_ == 3000)
					{
						result_ = 1;
						return Pop();
					}
				}
			}
			else if (type_ == 11)
			{
				// Type 11 tallies the stage clear. When the type 59 friend-add child returns, its
				// answer becomes this form's result and the form closes.
				if (dialog_ != null && dialog_.type_ == 59)
				{
					result_ = dialog_.result_;
					return Pop();
				}
				// frame2_ is a pause after a rank-up; while it counts down the tally and the soft
				// labels are skipped, and on reaching 0 the rank-up screen is pushed.
				if (frame2_ > 0)
				{
					frame2_--;
					if (frame2_ == 0)
					{
						return Push(new SubForm(TYPE_HONBU_LEVEL_UP));
					}
					return true;
				}
				frame_ = (frame_ + 1) % int.MaxValue;
				// Pages hold 5 rewards each, rounded up: 12 rewards give 3 pages, none gives 1.
				int pageCount = ary1_.Size() / 5;
				if (ary1_.Size() % 5 != 0 || pageCount == 0)
				{
					pageCount++;
				}
				// Left and right page through the reward pages and wrap at both ends.
				if (canvas_.CheckKeyPulse(KEY_LEFT))
				{
					page_ = (page_ - 1 + pageCount) % pageCount;
				}
				else if (canvas_.CheckKeyPulse(KEY_RIGHT))
				{
					page_ = (page_ + 1 + pageCount) % pageCount;
				}
				// The rank is read before exp is added so a rank change in this update can be
				// detected below.
				int oldRank = apdat_.GetRank();
				int expGain = 0;
				// list1_[2] is the frame where the exp tally starts and value3_ is the exp still
				// to be added.
				if (frame_ >= list1_[2] && value3_ > 0)
				{
					int elapsed = frame_ - list1_[2];
					// Graph.Easing runs from 0 to the stage exp over 20 steps; the difference
					// between step elapsed - 1 and step elapsed is this update's share. Negative
					// results are clamped to 0, so the step before the start counts as zero.
					int prevExp = Graph.Easing(0, apdat_.stageMap_.mapData_.GetExp(apdat_.save_.ints[67]), 20, elapsed - 1, 0);
					int curExp = Graph.Easing(0, apdat_.stageMap_.mapData_.GetExp(apdat_.save_.ints[67]), 20, elapsed, 0);
					if (prevExp < 0)
					{
						prevExp = 0;
					}
					if (curExp < 0)
					{
						curExp = 0;
					}
					expGain = curExp - prevExp;
					// If the easing has stopped moving after the start while exp remains, the
					// whole remainder is taken at once so the tally can end.
					if (elapsed != 0 && prevExp == curExp && expGain == 0 && value3_ > 0)
					{
						expGain = value3_;
					}
					// The gain is capped by the exp still owed, so value3_ cannot go below 0.
					if (expGain > value3_)
					{
						expGain = value3_;
					}
					// The gain is also capped at the exp needed for the next rank, so one update
					// crosses at most one rank. With 30 needed and 50 eased in, 30 is added, the
					// rank changes, and the other 20 waits until the pause ends.
					int expToNext = apdat_.GetNextExpHonbu(apdat_.GetRank()) - apdat_.GetExp();
					if (expGain > expToNext)
					{
						expGain = expToNext;
					}
					// Exp moves from the remaining counter value3_ to the shown counter value4_
					// and into the headquarters total in the same step, so the two counters always
					// sum to what they started at.
					value3_ -= expGain;
					value4_ += expGain;
					apdat_.AddExpHonbu(expGain);
				}
				if (apdat_.GetRank() != oldRank)
				{
					// A rank-up refills stamina to its maximum, clears the stamina timer and starts the
					// 20-frame pause handled above.
					apdat_.AddStamina(apdat_.GetStaminaMax());
					apdat_.save_.ints[AppData.SLOT_STAMINA_TIME] = new SecureInt(0);
					frame2_ = 20;
					apdat_.PlaySe(19);
				}
				// Finishing needs the tally done, frame_ at or past list1_[3], and a press of soft
				// label 3 checked with mask 1048576.
				if (frame_ >= list1_[3] && value3_ <= 0 && apdat_.IsPushSoftLabel(3, 1048576))
				{
					// For maps whose group has type_ 1, waitSecond_ is set to 14400, which type 13
					// reads as a wait before the map can be launched again.
					apdat_.stageMap_.mapData_.ChangeState(2);
					if (apdat_.stageMap_.mapData_.GetMapGroupData().type_ == 1)
					{
						apdat_.stageMap_.mapData_.waitSecond_ = 14400L;
					}
					// The value type 13 wrote to save slot 67 picks the clear flag: 0 sets clear_,
					// 1 sets clearHard_, 2 sets clearVeryHard_.
					if (apdat_.save_.ints[67] == 0)
					{
						apdat_.stageMap_.mapData_.clear_ = true;
					}
					if (apdat_.save_.ints[67] == 1)
					{
						apdat_.stageMap_.mapData_.clearHard_ = true;
					}
					if (apdat_.save_.ints[67] == 2)
					{
						apdat_.stageMap_.mapData_.clearVeryHard_ = true;
					}
					// Save slot 52 is incremented only for maps whose group has type_ 1.
					if (apdat_.stageMap_.mapData_.GetMapGroupData().type_ == 1)
					{
						apdat_.save_.ints[52] = (SecureInt)(apdat_.save_.ints[52] + 1);
					}
					apdat_.AddMoney(apdat_.stageMap_.rewardMoney_);
					apdat_.AddResearchPoint((int)apdat_.stageMap_.rewardResearchPoint_);
					// This first pass handles type 0 rewards, which add residents; a second pass
					// below handles types 5, 6 and 7.
					for (int i = 0; i < ary1_.Size(); i++)
					{
						Reward reward = (Reward)ary1_.ElementAt(i);
						if (reward.type_ == 0)
						{
							Human human = apdat_.AddResident(reward.value_);
							// The new resident's level is half the map level plus 1, plus
							// AppData.Random(2), clamped between 1 and two thirds of
							// GetLevelMaxSyoki. A level 10 map gives a base of 6; a
							// GetLevelMaxSyoki of 30 caps the level at 20.
							int baseLevel = apdat_.stageMap_.mapData_.level_ / 2 + 1;
							human.level_ = (SecureInt)main.AppData.Clamp(baseLevel + main.AppData.Random(2), 1, human.GetCharacter().GetLevelMaxSyoki() * 2 / 3);
							human.InitializeKosei2Nouryoku();
							// A rare resident pushes the new resident screen with value2_ 1. The
							// loop does not return, so several such screens can be pushed before
							// this form pops.
							if (reward.IsRare())
							{
								SubForm subForm = new SubForm(TYPE_NEW_RESIDENT);
								subForm.human_ = human;
								subForm.value2_ = 1;
								Push(subForm);
							}
						}
					}
					for (int k = 0; k < ary1_.Size(); k++)
					{
						Reward reward = (Reward)ary1_.ElementAt(k);
						if (reward.type_ == 5)
						{
							// Type 5 and 6 rewards become Takarabako entries built from a
							// character or a stage item with 7200L, stored in apdat_.takarabako_
							// for the box list screen.
							Takarabako value = new Takarabako(apdat_.characters_[reward.value_], 7200L);
							apdat_.takarabako_.AddElement(value);
						}
						if (reward.type_ == 6)
						{
							Takarabako takarabako = new Takarabako(apdat_.stageItemData_[reward.value_], 7200L);
							apdat_.takarabako_.AddElement(takarabako);
						}
						if (reward.type_ == 7)
						{
							// Type 7 rewards go straight into item stock; a rare one also pushes
							// the type 49 item screen with value1_ set to the item index.
							apdat_.stageItemData_[reward.value_].AddStock(1);
							if (reward.IsRare())
							{
								SubForm subForm = new SubForm(49);
								subForm.value1_ = reward.value_;
								subForm.value2_ = 1;
								Push(subForm);
							}
						}
					}
					// The friend in party slot 3 gets bit 2 of its flag set. If it is not yet in
					// apdat_.friends_, the type 59 offer is pushed and its answer is read at the
					// top of this branch on a later update.
					Human friendHuman = apdat_.editResidents_[3];
					if (friendHuman != null)
					{
						int flag = friendHuman.friend_.flag_.Get();
						flag = BitUtil.On(flag, 2);
						friendHuman.friend_.flag_ = new SecureInt(flag);
						if (!apdat_.friends_.Contains(friendHuman))
						{
							dialog_ = new SubForm(59);
							dialog_.human_ = friendHuman;
							return Push(dialog_);
						}
					}
					// With no friend offer needed the form closes with result 0; true is returned
					// whatever Pop returned.
					result_ = 0;
					Pop();
					return true;
				}
			}
			else if (type_ == 12)
			{
				// Type 12 lists map groups. Its type 13 child returns -1 on back or a map id on
				// launch, and a launch id is passed up as this form's result.
				if (dialog_ != null)
				{
					int result = dialog_.result_;
					dialog_ = null;
					if (result != -1)
					{
						result_ = result;
						return Pop();
					}
				}
				// The bounds check ignores OK when nothing valid is highlighted; the child starts
				// with result_ -1 so a close without a launch reads as cancel.
				if (canvas_.CheckKeyPulse(KEY_OK) && select_ >= 0 && select_ < ary1_.Size())
				{
					MapGroupData mapGroupData = (MapGroupData)ary1_.ElementAt(select_);
					result_ = -1;
					dialog_ = new SubForm(13);
					dialog_.value1_ = mapGroupData.id_;
					dialog_.result_ = -1;
					return Push(dialog_);
				}
			}
			else if (type_ == 13)
			{
				// Type 13 lists the maps of group value1_; select_ indexes the maps in ary1_.
				if (dialog_ != null)
				{
					// A returning launch screen (type 16) with a result other than -1 means the
					// sortie started: the map id from its value1_ becomes this form's result and
					// bgm_ is set to 54.
					if (dialog_.type_ == 16)
					{
						if (dialog_.result_ != -1)
						{
							result_ = dialog_.value1_;
							apdat_.bgm_ = 54;
							return Pop();
						}
					}
					else if (dialog_.type_ == 56)
					{
						// A returning friend picker (type 56) fills party slot 3 only on a real
						// pick, but either way the launch screen for the same map follows, so
						// cancelling the picker still proceeds without a friend.
						if (dialog_.result_ != -1)
						{
							apdat_.editResidents_[3] = dialog_.human_;
						}
						MapData mapData = (MapData)ary1_.ElementAt(select_);
						dialog_ = new SubForm(16);
						dialog_.value1_ = mapData.id_;
						return Push(dialog_);
					}
					dialog_ = null;
				}
				// select2_ is copied to save slot 67 on every update; the stage clear tally later
				// reads it to pick the clear flag.
				apdat_.save_.ints[67] = (SecureInt)select2_;
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					// select3_ other than 0 is the launch button.
					if (select3_ != 0)
					{
						MapData mapData = (MapData)ary1_.ElementAt(select_);
						// A waitSecond_ of -1 means the map is available; any other value shows
						// the remaining time through GetTimeString.
						if (mapData.waitSecond_ > -1)
						{
							string message = StringUtil.Replace("あと<0>\nは出撃できません。", apdat_.GetTimeString(mapData.waitSecond_));
							return Push(MakeDialog(message));
						}
						// Too little stamina pushes the type 24 refill offer.
						if (apdat_.GetStamina() < mapData.GetStamina())
						{
							return Push(new SubForm(24));
						}
						// The friend picker is skipped for maps of type_ 1 and when a friend is
						// already in slot 3.
						if (mapData.type_ == 1 || apdat_.editResidents_[3] != null)
						{
							dialog_ = new SubForm(16);
							dialog_.value1_ = mapData.id_;
							return Push(dialog_);
						}
						dialog_ = new SubForm(56);
						return Push(dialog_);
					}
				}
				else if (apdat_.IsPushSoftLabel(3))
				{
					result_ = -1;
					apdat_.bgm_ = 54;
					return Pop();
				}
			}
			else if (type_ == 14)
			{
				// Type 14 is a button choice: left and right cycle select_ through selectButtons_
				// and wrap, and OK closes with the index as the result. Key 65 also confirms when
				// Config.DEBUG_CMD is on.
				frame_ = (frame_ + 1) % int.MaxValue;
				if (canvas_.CheckKeyRepeat(KEY_RIGHT))
				{
					select_ = (select_ + 1) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyRepeat(KEY_LEFT))
				{
					select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyPulse(KEY_OK) || (Config.DEBUG_CMD && canvas_.CheckKeyState(65)))
				{
					result_ = select_;
					return Pop();
				}
			}
			else if (type_ == TYPE_CONFIRM_CONTINUE)
			{
				// A returning ticket-shortage screen is just dismissed; a returning type 14
				// confirm that answers 0 accepts the current non-zero choice and closes with it.
				if (dialog_ != null)
				{
					if (dialog_.type_ == TYPE_TICKET_TARINAI)
					{
						dialog_ = null;
					}
					else if (dialog_.type_ == 14 && dialog_.result_ == 0)
					{
						result_ = select_;
						return Pop();
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyRepeat(KEY_RIGHT))
				{
					select_ = (select_ + 1) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyRepeat(KEY_LEFT))
				{
					select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyPulse(KEY_OK) || (Config.DEBUG_CMD && canvas_.CheckKeyState(65)))
				{
					// Choice 0 continues the stage for 150 medals; too few opens the
					// ticket-shortage screen, and nothing is spent.
					if (select_ == 0)
					{
						if (apdat_.GetMedal() < 150)
						{
							dialog_ = new SubForm(TYPE_TICKET_TARINAI);
							return Push(dialog_);
						}
						// The continue notice is pushed without returning, so the stage is
						// restored below before this form pops.
						Push(new SubForm(TYPE_CONTINUE));
						result_ = select_;
						// The party's HP and MP totals are set to their maximums.
						apdat_.stageMap_.SetStageResidentsTotalHP(apdat_.stageMap_.GetStageResidentsTotalHPMax());
						apdat_.stageMap_.SetStageResidentsTotalMP(apdat_.stageMap_.GetStageResidentsTotalMPMax());
						// A second_ of -1 is copied unchanged; any other value becomes second_ *
						// 20 + 19, so 60 gives 1219.
						if (apdat_.stageMap_.mapData_.second_ == -1)
						{
							apdat_.frmStage_.nokoriSecondFrame_ = apdat_.stageMap_.mapData_.second_;
						}
						else
						{
							apdat_.frmStage_.nokoriSecondFrame_ = apdat_.stageMap_.mapData_.second_ * 20 + 19;
						}
						// Each non-null type 0 resident that is not IsBunshin is reset to state 0,
						// placed at an x offset from its cell centre and given commands to appear,
						// move to the centre and enter.
						for (int j = 0; j < apdat_.editResidents_.Length; j++)
						{
							Human resident = apdat_.editResidents_[j];
							if (resident != null && resident.type_ == 0 && !resident.IsBunshin())
							{
								resident.ChangeState(0);
								// The target cell comes from the stage's left edge plus this
								// slot's CHARA_POS offset, with 123 added to the y offset.
								int[] cellLocation = apdat_.stageMap_.GetCellLocation(apdat_.stageMap_.GetStageLeft() + StageMap.CHARA_POS[j % StageMap.CHARA_POS.Length][0], 123 + StageMap.CHARA_POS[j % StageMap.CHARA_POS.Length][1]);
								int[] cellCenter = apdat_.stageMap_.GetCellCenter(cellLocation[0], cellLocation[1]);
								resident.x_ = cellCenter[0] - StageMap.CHARA_POS[j][0] - (view_.GetGameWidth() - 240) / 2 - resident.GetCharacter().GetBodyWidth();
								resident.y_ = cellCenter[1];
								resident.AddCommandFlagOn(Human.FLAG_APPEAR_STAGE);
								resident.AddCommandMove2(cellCenter[0], cellCenter[1], 0);
								resident.AddCommandState(Human.STATE_ENTER);
								resident.UpdateAttackMotion(false, false, false, -1);
							}
						}
						Vector<Human> enemies = apdat_.stageMap_.stageEnemies_.ElementAt(apdat_.stageMap_.stageIndex_);
						// Enemies of the current stageIndex_ that still have HP restart their
						// entry with frame_ 0 and a cleared script.
						for (int k = 0; k < enemies.Size(); k++)
						{
							Human enemy = enemies.ElementAt(k);
							if (enemy.GetHp() > 0)
							{
								enemy.frame_ = 0;
								enemy.ClearScript();
								enemy.ChangeState(Human.STATE_ENTER);
							}
						}
						// Type 0 battle humans lose their stage items with kouka 20 and 23.
						for (int l = 0; l < apdat_.battleHumans_.Size(); l++)
						{
							Human battleHuman = apdat_.battleHumans_.ElementAt(l);
							if (battleHuman.type_ == 0)
							{
								battleHuman.RemoveStageItemByItemKouka(20);
								battleHuman.RemoveStageItemByItemKouka(23);
							}
						}
						// All shots still in flight are removed before play resumes.
						apdat_.stageMap_.ballets_.RemoveAllElements();
						// Medals are taken only after every check passed, and the continue counter
						// in save slot 65 is raised through ClampMax with int.MaxValue as the
						// bound.
						apdat_.SubMedal(150);
						apdat_.save_.ints[65] = (SecureInt)AppData.ClampMax(apdat_.save_.ints[65] + 1, int.MaxValue);
						// The usage counter is sent only when the service singleton has started,
						// IsIllegalPackage is false and the locale country is not "CN"; the same
						// condition guards every counter call below.
						bool countAccess = system.BririlinService.GetInstance().IsStart() && !system.BririlinService.GetInstance().IsIllegalPackage() && JLocale.GetDefault().GetCountry() != "CN";
						if (countAccess)
						{
							system.BririlinService.GetInstance().AccessCounter(0, "ticket_continue", 1, true);
						}
						return Pop();
					}
					// Any non-zero choice asks for confirmation through a type 14 child, read at
					// the top of this branch.
					dialog_ = new SubForm(14);
					return Push(dialog_);
				}
			}
			else if (type_ == TYPE_CONTINUE)
			{
				if (canvas_.CheckKeyPulse(KEY_OK) || (Config.DEBUG_CMD && canvas_.CheckKeyState(65)))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_TICKET_TARINAI)
			{
				// On the ticket-shortage screen choice 0 opens the billing form, choice 2 shows
				// the offer wall and keeps this form open, and any other choice closes with -1.
				if (canvas_.CheckKeyRepeat(KEY_RIGHT))
				{
					select_ = (select_ + 1) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyRepeat(KEY_LEFT))
				{
					select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyPulse(KEY_OK) || (Config.DEBUG_CMD && canvas_.CheckKeyState(65)))
				{
					if (select_ == 0)
					{
						return Push(new BillingForm(2));
					}
					if (select_ == 2)
					{
						TapjoyForm.ShowOfferwall();
						return true;
					}
					result_ = -1;
					return Pop();
				}
			}
			else if (type_ == 24)
			{
				// Type 24 offers a stamina refill: choice 0 costs 100 medals, fills stamina,
				// clears SLOT_STAMINA_TIME, raises the counter in slot 64, saves and pushes the
				// refill notice. Every choice that gets past the medal check closes with select_
				// as the result.
				frame_ = (frame_ + 1) % int.MaxValue;
				if (canvas_.CheckKeyRepeat(KEY_RIGHT))
				{
					select_ = (select_ + 1) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyRepeat(KEY_LEFT))
				{
					select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyPulse(KEY_OK) || (Config.DEBUG_CMD && canvas_.CheckKeyState(65)))
				{
					if (select_ == 0)
					{
						if (apdat_.GetMedal() < 100)
						{
							return Push(new SubForm(TYPE_TICKET_TARINAI));
						}
						apdat_.SubMedal(100);
						apdat_.AddStamina(apdat_.GetStaminaMax());
						apdat_.save_.ints[AppData.SLOT_STAMINA_TIME] = new SecureInt(0);
						apdat_.save_.ints[64] = (SecureInt)AppData.ClampMax(apdat_.save_.ints[64] + 1, int.MaxValue);
						system.BririlinService.GetInstance().SaveAll();
						Push(new SubForm(TYPE_STAMINA_KAIHUKU));
						bool countAccess = system.BririlinService.GetInstance().IsStart() && !system.BririlinService.GetInstance().IsIllegalPackage() && JLocale.GetDefault().GetCountry() != "CN";
						if (countAccess)
						{
							system.BririlinService.GetInstance().AccessCounter(0, "ticket_stamina_kaihuku", 1, true);
						}
					}
					result_ = select_;
					return Pop();
				}
			}
			else if (type_ == TYPE_STAMINA_KAIHUKU)
			{
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					return Pop();
				}
			}
			else if (type_ == TYPE_HONBU_LEVEL_UP)
			{
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					return Pop();
				}
			}
			else if (type_ == 26)
			{
				// Type 26 follows the same pattern for 800 medals: AddResidentBox(6), the
				// expansion notice and the counter in slot 66.
				frame_ = (frame_ + 1) % int.MaxValue;
				if (canvas_.CheckKeyRepeat(KEY_RIGHT))
				{
					select_ = (select_ + 1) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyRepeat(KEY_LEFT))
				{
					select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyPulse(KEY_OK))
				{
					if (select_ == 0)
					{
						if (apdat_.GetMedal() < 800)
						{
							return Push(new SubForm(TYPE_TICKET_TARINAI));
						}
						apdat_.SubMedal(800);
						apdat_.AddResidentBox(6);
						Push(new SubForm(TYPE_RESIDENT_BOX_KAKUTYOU));
						apdat_.save_.ints[66] = (SecureInt)AppData.ClampMax(apdat_.save_.ints[66] + 1, int.MaxValue);
						system.BririlinService.GetInstance().SaveAll();
						bool countAccess = system.BririlinService.GetInstance().IsStart() && !system.BririlinService.GetInstance().IsIllegalPackage() && JLocale.GetDefault().GetCountry() != "CN";
						if (countAccess)
						{
							system.BririlinService.GetInstance().AccessCounter(0, "ticket_fighter_box", 1, true);
						}
					}
					result_ = select_;
					return Pop();
				}
			}
			else if (type_ == TYPE_RESIDENT_BOX_KAKUTYOU)
			{
				if (canvas_.CheckKeyPulse(KEY_OK) || (Config.DEBUG_CMD && canvas_.CheckKeyState(65)))
				{
					return Pop();
				}
			}
			else if (type_ == 28)
			{
				if (dialog_ != null)
				{
					// When a child returns, the form closes once free resident space covers
					// value1_: with a limit of 60, 57 residents and value1_ 3 it closes, while
					// value1_ 4 keeps it open.
					if (value1_ <= apdat_.GetResidentLimitNum() - apdat_.residents_.Size())
					{
						return Pop();
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyRepeat(KEY_RIGHT))
				{
					select_ = (select_ + 1) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyRepeat(KEY_LEFT))
				{
					select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyPulse(KEY_OK) || (Config.DEBUG_CMD && canvas_.CheckKeyState(65)))
				{
					// Choice 0 opens the box expansion (type 26), 1 composition, and 2 the sale
					// list with select_ -1 so no row starts highlighted.
					if (select_ == 0)
					{
						dialog_ = new SubForm(26);
						return Push(dialog_);
					}
					if (select_ == 1)
					{
						dialog_ = new SubForm(TYPE_RESIDENT_GOUSEI);
						return Push(dialog_);
					}
					if (select_ == 2)
					{
						dialog_ = new SubForm(TYPE_RESIDENT_CELL_LIST);
						dialog_.select_ = -1;
						return Push(dialog_);
					}
					return Push(dialog_);
				}
			}
			else if (type_ == 15)
			{
				// Type 15 edits the party. Event 15 runs once, and only after events 10 and 12
				// have run.
				if (!apdat_.CheckAlreadyEvent(15) && apdat_.CheckAlreadyEvent(10) && apdat_.CheckAlreadyEvent(12))
				{
					apdat_.ExecEvent(15, null, null);
				}
				if (dialog_ != null)
				{
					// A type 17 child returns an index into residents_, while a friend list child
					// returns the human in human_; either goes into party slot select_.
					if (dialog_.type_ == 17 && dialog_.result_ != -1)
					{
						apdat_.editResidents_[select_] = apdat_.residents_.ElementAt(dialog_.result_);
					}
					else if (dialog_.type_ == TYPE_FRIEND_LIST && dialog_.result_ != -1)
					{
						apdat_.editResidents_[select_] = dialog_.human_;
					}
					else if (dialog_.type_ == TYPE_EDIT_ITEM && dialog_.result_ != -1)
					{
						// The item picker returns an index into stageItemData_. If select3_ names
						// an existing slot, that item's stock is restored and the slot removed;
						// the new item is then appended and one stock taken, so a replaced item
						// moves to the end.
						if (select3_ < apdat_.editStageItem_.Size())
						{
							StageItemData removedItem = apdat_.editStageItem_.ElementAt(select3_);
							removedItem.AddStock(1);
							apdat_.editStageItem_.RemoveElementAt(select3_);
						}
						StageItemData addedItem = apdat_.stageItemData_[dialog_.result_];
						apdat_.editStageItem_.AddElement(addedItem);
						addedItem.SubStock(1);
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					if (select2_ != -1)
					{
						// select2_ 1000 auto-fills the item slots. It first counts the kouka 5 and
						// kouka 4 items already equipped, then fills each kind up to 2 while the
						// list holds fewer than 5. With one kouka 5 item and two others, the first
						// scan adds one more kouka 5 item (4 items) and the second adds one kouka
						// 4 item (5 items).
						if (select2_ == 1000)
						{
							select2_ = -1;
							int kouka5Count = 0;
							int kouka4Count = 0;
							for (int l = 0; l < apdat_.editStageItem_.Size(); l++)
							{
								StageItemData item = apdat_.editStageItem_.ElementAt(l);
								if (item.CheckItemKouka(5))
								{
									kouka5Count++;
								}
								if (item.CheckItemKouka(4))
								{
									kouka4Count++;
								}
							}
							// Items are scanned from the highest index down, and each one is added
							// as often as its stock and both limits allow, taking one stock per
							// copy.
							for (int m = apdat_.stageItemData_.Length - 1; m >= 0; m--)
							{
								StageItemData item = apdat_.stageItemData_[m];
								if (item == null || !item.CheckItemKouka(5) || item.GetStock() <= 0)
								{
									continue;
								}
								while (item.GetStock() > 0 && kouka5Count < 2 && apdat_.editStageItem_.Size() < 5)
								{
									apdat_.editStageItem_.AddElement(item);
									item.SubStock(1);
									kouka5Count++;
								}
								// The scan stops early once both its count and the list size have
								// reached their limits.
								if (kouka5Count >= 2 && apdat_.editStageItem_.Size() >= 5)
								{
									break;
								}
							}
							for (int n = apdat_.stageItemData_.Length - 1; n >= 0; n--)
							{
								StageItemData item = apdat_.stageItemData_[n];
								if (item == null || !item.CheckItemKouka(4) || item.GetStock() <= 0)
								{
									continue;
								}
								while (item.GetStock() > 0 && kouka4Count < 2 && apdat_.editStageItem_.Size() < 5)
								{
									apdat_.editStageItem_.AddElement(item);
									item.SubStock(1);
									kouka4Count++;
								}
								if (kouka4Count >= 2 && apdat_.editStageItem_.Size() >= 5)
								{
									break;
								}
							}
						}
						else
						{
							// select2_ values from 100 up name an item slot: 102 opens the picker
							// for slot 2, remembered in select3_.
							int selected = select2_;
							select2_ = -1;
							if (selected >= 100)
							{
								select3_ = selected - 100;
								dialog_ = new SubForm(TYPE_EDIT_ITEM);
								return Push(dialog_);
							}
						}
					}
					else
					{
						// Slot 3 is the friend slot: it opens the friend list with the current
						// friend and value1_ 1, the mode in which that list checks recast time.
						if (select_ == 3)
						{
							dialog_ = new SubForm(TYPE_FRIEND_LIST);
							dialog_.human_ = apdat_.editResidents_[select_];
							dialog_.value1_ = 1;
							return Push(dialog_);
						}
						// Other slots open resident picker 17 with the other party members in
						// ary2_, which that list refuses, and the current member in human_.
						dialog_ = new SubForm(17);
						Vector others = new Vector();
						for (int j = 0; j < apdat_.editResidents_.Length; j++)
						{
							if (apdat_.editResidents_[j] != null && j != select_)
							{
								others.AddElement(apdat_.editResidents_[j]);
							}
						}
						dialog_.ary2_ = others;
						dialog_.human_ = apdat_.editResidents_[select_];
						return Push(dialog_);
					}
				}
				// Leaving needs at least one party member; soft label 3 then pops this form and 30
				// pops all sub forms.
				if (apdat_.IsPushSoftLabel(3) || apdat_.IsPushSoftLabel(30))
				{
					bool noResident = true;
					for (int k = 0; k < apdat_.editResidents_.Length; k++)
					{
						if (apdat_.editResidents_[k] != null)
						{
							noResident = false;
						}
					}
					if (noResident)
					{
						return Push(MakeDialog("使うファイターを選択して下さい"));
					}
					if (apdat_.IsPushSoftLabel(3))
					{
						return Pop();
					}
					PopAllSubForms();
					return true;
				}
			}
			else if (type_ == 16)
			{
				// Type 16 confirms a sortie. Events 53 and 54 run once each, when any party member
				// IsZehhutyou or IsZekkoutyou.
				if (!apdat_.CheckAlreadyEvent(53))
				{
					for (int i = 0; i < apdat_.editResidents_.Length; i++)
					{
						if (apdat_.editResidents_[i] == null)
						{
							continue;
						}
						if (apdat_.editResidents_[i].IsZehhutyou())
						{
							apdat_.ExecEvent(53, null, null);
							break;
						}
					}
				}
				if (!apdat_.CheckAlreadyEvent(54))
				{
					for (int i = 0; i < apdat_.editResidents_.Length; i++)
					{
						if (apdat_.editResidents_[i] == null)
						{
							continue;
						}
						if (apdat_.editResidents_[i].IsZekkoutyou())
						{
							apdat_.ExecEvent(54, null, null);
							break;
						}
					}
				}
				// friendForm_ is set only by the FriendForm(16) pushed at launch; when this form
				// runs again the stamina cost of map value1_ is charged and the form closes with
				// result 0, which type 13 treats as a launch.
				if (friendForm_ != null)
				{
					friendForm_ = null;
					MapData mapData = apdat_.mapData_[value1_];
					apdat_.SubStamina(mapData.GetStamina());
					result_ = 0;
					return Pop();
				}
				// Returning children are handled as on the party screen, except that the friend
				// slot is filled by the type 56 picker.
				if (dialog_ != null)
				{
					if (dialog_.type_ == 17)
					{
						if (dialog_.result_ != -1)
						{
							apdat_.editResidents_[select_] = apdat_.residents_.ElementAt(dialog_.result_);
						}
					}
					else if (dialog_.type_ == TYPE_EDIT_ITEM)
					{
						if (dialog_.result_ != -1)
						{
							if (select3_ < apdat_.editStageItem_.Size())
							{
								StageItemData stageItemData = apdat_.editStageItem_.ElementAt(select3_);
								stageItemData.AddStock(1);
								apdat_.editStageItem_.RemoveElementAt(select3_);
							}
							StageItemData selected = apdat_.stageItemData_[dialog_.result_];
							apdat_.editStageItem_.AddElement(selected);
							selected.SubStock(1);
						}
					}
					else if (dialog_.type_ == 56 && dialog_.result_ != -1)
					{
						apdat_.editResidents_[select_] = dialog_.human_;
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					if (select2_ != -1)
					{
						// The same item auto-fill as the party screen: kouka 5 items, then kouka 4
						// items, up to 2 each and 5 in total.
						if (select2_ == 1000)
						{
							select2_ = -1;
							int kouka5Count = 0;
							int kouka4Count = 0;
							for (int i = 0; i < apdat_.editStageItem_.Size(); i++)
							{
								StageItemData item = apdat_.editStageItem_.ElementAt(i);
								if (item.CheckItemKouka(5))
								{
									kouka5Count++;
								}
								if (item.CheckItemKouka(4))
								{
									kouka4Count++;
								}
							}
							for (int i = apdat_.stageItemData_.Length - 1; i >= 0; i--)
							{
								StageItemData item = apdat_.stageItemData_[i];
								if (item == null || !item.CheckItemKouka(5) || item.GetStock() <= 0)
								{
									continue;
								}
								while (item.GetStock() > 0 && kouka5Count < 2 && apdat_.editStageItem_.Size() < 5)
								{
									apdat_.editStageItem_.AddElement(item);
									item.SubStock(1);
									kouka5Count++;
								}
								if (kouka5Count >= 2 && apdat_.editStageItem_.Size() >= 5)
								{
									break;
								}
							}
							for (int i = apdat_.stageItemData_.Length - 1; i >= 0; i--)
							{
								StageItemData item = apdat_.stageItemData_[i];
								if (item == null || !item.CheckItemKouka(4) || item.GetStock() <= 0)
								{
									continue;
								}
								while (item.GetStock() > 0 && kouka4Count < 2 && apdat_.editStageItem_.Size() < 5)
								{
									apdat_.editStageItem_.AddElement(item);
									item.SubStock(1);
									kouka4Count++;
								}
								if (kouka4Count >= 2 && apdat_.editStageItem_.Size() >= 5)
								{
									break;
								}
							}
						}
						else
						{
							// A select2_ that is not -1, not 1000 and below 100 starts the sortie:
							// the slot 3 friend is added to apdat_.humans_ when GetHuman cannot
							// find its id, the game is saved and FriendForm(16) is pushed.
							int selected = select2_;
							select2_ = -1;
							if (selected >= 100)
							{
								select3_ = selected - 100;
								dialog_ = new SubForm(TYPE_EDIT_ITEM);
								return Push(dialog_);
							}
							if (apdat_.editResidents_[3] != null && apdat_.GetHuman(apdat_.editResidents_[3].id_) == null)
							{
								apdat_.humans_.Add(apdat_.editResidents_[3]);
							}
							system.BririlinService.GetInstance().SaveAll();
							friendForm_ = new FriendForm(16);
							return Push(friendForm_);
						}
					}
					else
					{
						// The friend slot here uses the type 56 picker instead of the friend list.
						if (select_ == 3)
						{
							dialog_ = new SubForm(56);
							return Push(dialog_);
						}
						dialog_ = new SubForm(17);
						Vector vector = new Vector();
						for (int i = 0; i < apdat_.editResidents_.Length; i++)
						{
							if (apdat_.editResidents_[i] != null && i != select_)
							{
								vector.AddElement(apdat_.editResidents_[i]);
							}
						}
						dialog_.ary2_ = vector;
						dialog_.human_ = apdat_.editResidents_[select_];
						return Push(dialog_);
					}
				}
				// Both soft labels clear the friend slot before leaving, so a friend chosen here
				// does not stay in the party.
				if (apdat_.IsPushSoftLabel(30))
				{
					apdat_.editResidents_[3] = null;
					PopAllSubForms();
					return true;
				}
				if (apdat_.IsPushSoftLabel(3))
				{
					apdat_.editResidents_[3] = null;
					return Pop();
				}
			}
			else if (type_ == 36)
			{
				// Type 36: OK stores the highlighted option in save slot 27; while that slot holds
				// 3, left and right change further settings.
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					apdat_.save_.ints[27] = (SecureInt)select_;
				}
				if (apdat_.save_.ints[27] == 3)
				{
					// select2_ / 100 picks the offset and its parity picks the group: 201 gives
					// offset 2 and, being odd, slot 35; 200 gives slot 31.
					int offset = select2_ / 100;
					if (canvas_.CheckKeyRepeat(KEY_LEFT))
					{
						if (select2_ % 2 == 0)
						{
							// Each setting cycles through 0, 1 and 2; the + 3 keeps the left step
							// from 0 at 2 rather than -1.
							apdat_.save_.ints[29 + offset] = (SecureInt)((apdat_.save_.ints[29 + offset] - 1 + 3) % 3);
						}
						else
						{
							apdat_.save_.ints[33 + offset] = (SecureInt)((apdat_.save_.ints[33 + offset] - 1 + 3) % 3);
						}
					}
					else if (canvas_.CheckKeyRepeat(KEY_RIGHT))
					{
						if (select2_ % 2 == 0)
						{
							apdat_.save_.ints[29 + offset] = (SecureInt)((apdat_.save_.ints[29 + offset] + 1 + 3) % 3);
						}
						else
						{
							apdat_.save_.ints[33 + offset] = (SecureInt)((apdat_.save_.ints[33 + offset] + 1 + 3) % 3);
						}
					}
				}
				if (apdat_.IsPushSoftLabel(3))
				{
					// On close, if slot 27 no longer equals value1_, battle residents that are
					// neither using a skill nor attacking drop their locked and current targets.
					if (value1_ != apdat_.save_.ints[27])
					{
						Vector<Human> battleResidentList = apdat_.GetBattleResidentList();
						for (int i = 0; i < battleResidentList.Size(); i++)
						{
							Human battleResident = battleResidentList.ElementAt(i);
							if (battleResident.IsSkill() || battleResident.IsAttackState())
							{
								continue;
							}
							battleResident.LockTarget(null);
							battleResident.SetTarget(null);
						}
					}
					result_ = -1;
					return Pop();
				}
			}
			else if (type_ == 17 || type_ == TYPE_RESIDENT_CELL_LIST || type_ == 42 || type_ == TYPE_ITEM_RESIDENT_LIST || type_ == TYPE_SYUGYOU_RESIDENT_LIST || type_ == 67 || type_ == TYPE_RESIDENT_RECYCLE_LIST || type_ == TYPE_RESIDENT_LIST_SKILL_RESET || type_ == TYPE_RESIDENT_LIST_NOURYOKU_RESET)
			{
				// These list types share one screen: ary3_ is the shown list, ary2_ is a selected
				// set or a set of refused humans depending on the type, and value2_ picks the
				// mode.
				if (dialog_ != null)
				{
					// The sort child 31 returns a key that is stored in value1_ and used to resort
					// ary3_. For the other types ary2_ is resorted with its first element held at
					// index 0.
					if (dialog_.type_ == 31)
					{
						if (dialog_.result_ != -1)
						{
							value1_ = dialog_.result_;
							ary3_ = apdat_.SortResidentList(ary3_, value1_);
							if (ary2_.Size() > 0 && type_ != TYPE_RESIDENT_CELL_LIST && type_ != TYPE_SYUGYOU_RESIDENT_LIST && type_ != TYPE_RESIDENT_RECYCLE_LIST)
							{
								Human first = (Human)ary2_.FirstElement();
								ary2_.RemoveElementAt(0);
								ary2_ = apdat_.SortResidentList(ary2_, value1_);
								ary2_.InsertElementAt(first, 0);
							}
						}
					}
					else if (dialog_.type_ == 10)
					{
						// A returning pager (type 10 or 42) sets select_ to the page it ended on,
						// so the highlight follows the browsing.
						select_ = dialog_.page_;
					}
					else if (dialog_.type_ == 42)
					{
						select_ = dialog_.page_;
					}
					else if (dialog_.type_ == 20)
					{
						// A sale confirm answered 0 sells every human in ary2_: prices are summed,
						// each is removed from the residents and the shown list, the money is
						// added once and the selection is emptied.
						if (dialog_.result_ == 0)
						{
							int totalPrice = 0;
							for (int i = 0; i < ary2_.Size(); i++)
							{
								Human sold = (Human)ary2_.ElementAt(i);
								totalPrice += sold.GetPrice();
								apdat_.RemoveHuman(sold);
								ary3_.RemoveElement(sold);
							}
							apdat_.AddMoney(totalPrice);
							ary2_.RemoveAllElements();
							apdat_.PlaySe(36);
						}
					}
					else if (type_ == TYPE_RESIDENT_RECYCLE_LIST)
					{
						// On the recycle list, any other returning dialog answered 0 is the
						// exchange confirm; the form closes with result 1 and the parent reads
						// ary2_.
						if (dialog_.result_ == 0)
						{
							result_ = 1;
							return Pop();
						}
					}
					else if (type_ == TYPE_RESIDENT_LIST_SKILL_RESET)
					{
						// The skill and ability reset lists close with the residents_ index of the
						// highlighted human once their confirm is answered 0.
						if (dialog_.result_ == 0)
						{
							Human target = (Human)ary3_.ElementAt(select_);
							result_ = apdat_.residents_.IndexOf(target);
							return Pop();
						}
					}
					else if (type_ == TYPE_RESIDENT_LIST_NOURYOKU_RESET && dialog_.result_ == 0)
					{
						Human target = (Human)ary3_.ElementAt(select_);
						result_ = apdat_.residents_.IndexOf(target);
						return Pop();
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					// select2_ 2 is the action button, and select2_ is set back to 0 before acting
					// on it.
					if (select2_ == 2)
					{
						select2_ = 0;
						if (type_ == TYPE_RESIDENT_CELL_LIST)
						{
							if (ary2_.Size() > 0)
							{
								// Selling needs a selection; the confirm gets the list in ary1_
								// and the total price in value1_.
								dialog_ = new SubForm(20);
								dialog_.ary1_ = ary2_;
								int totalPrice = 0;
								for (int i = 0; i < ary2_.Size(); i++)
								{
									Human selling = (Human)ary2_.ElementAt(i);
									totalPrice += selling.GetPrice();
								}
								dialog_.value1_ = totalPrice;
								return Push(dialog_);
							}
							return Push(MakeDialog("ファイターが\n選択されていません"));
						}
						if (type_ == TYPE_SYUGYOU_RESIDENT_LIST)
						{
							if (ary2_.Size() > 0)
							{
								result_ = 1;
								return Pop();
							}
							return Push(MakeDialog("ファイターが\n選択されていません"));
						}
						if (type_ == TYPE_RESIDENT_RECYCLE_LIST)
						{
							// The recycle exchange needs RECYCLE_KOUKAN_TERM_VALUE[value3_]
							// humans: with a term of 5 and 3 selected, the message asks for 2
							// more.
							int remaining = main.AppData.RECYCLE_KOUKAN_TERM_VALUE[value3_] - ary2_.Size();
							if (remaining > 0)
							{
								string message = StringUtil.Replace("★3.5以上のファイターを\nあと<co=25,85,255><0>人</co>\n選択してください", JString.ValueOf(remaining));
								return Push(MakeDialog(message));
							}
							dialog_ = MakeDialog("交換しますか？", BUTTONSTR_HAI_IIE);
							return Push(dialog_);
						}
					}
					else if (select2_ == 3)
					{
						// select2_ 3 empties the sale selection.
						select2_ = 0;
						if (type_ == TYPE_RESIDENT_CELL_LIST)
						{
							ary2_.RemoveAllElements();
						}
					}
					else if (value2_ == 0)
					{
						// Mode 0 picks or toggles. The checks run in order and the first failing
						// one pushes its message.
						if (select_ >= 0 && select_ < ary3_.Size())
						{
							Human selected = (Human)ary3_.ElementAt(select_);
							if (type_ == 42 || type_ == TYPE_SYUGYOU_RESIDENT_LIST)
							{
								if (apdat_.GetBattleResidentIndex(selected) != -1)
								{
									return Push(MakeDialog("出撃するファイターは\n選択できません。"));
								}
							}
							if (type_ == TYPE_RESIDENT_CELL_LIST || type_ == 42 || type_ == TYPE_SYUGYOU_RESIDENT_LIST || type_ == TYPE_RESIDENT_RECYCLE_LIST)
							{
								if (apdat_.IsSyugyouHuman(selected))
								{
									return Push(MakeDialog("修行中のファイターは\n選択できません。"));
								}
							}
							if (type_ == 17 && value2_ == 0 && apdat_.IsSyugyouHuman(selected))
							{
								return Push(MakeDialog("修行中のファイターは\n選択できません。"));
							}
							if (type_ == TYPE_RESIDENT_CELL_LIST || type_ == TYPE_RESIDENT_RECYCLE_LIST)
							{
								if (apdat_.IsBattleMember(selected))
								{
									return Push(MakeDialog("出撃するファイターは\n売却できません。"));
								}
							}
							if (type_ == TYPE_RESIDENT_CELL_LIST || type_ == 42 || type_ == TYPE_SYUGYOU_RESIDENT_LIST || type_ == TYPE_RESIDENT_RECYCLE_LIST)
							{
								if (selected.favorite_)
								{
									return Push(MakeDialog("お気に入り登録しているため\n売却できません。"));
								}
							}
							if (type_ == 42 && ary1_.Contains(selected))
							{
								return Push(MakeDialog("能力を覚えるファイターで選択されています。"));
							}
							// Size limits apply only to adding: a human already in ary2_ can
							// always be toggled off. The training list allows 3, the sale list 10,
							// and the recycle list its exchange term.
							if (type_ == TYPE_SYUGYOU_RESIDENT_LIST && ary2_.Size() >= 3 && ary2_.IndexOf(selected) == -1)
							{
								return Push(MakeDialog(StringUtil.Replace("最大\n<0>人まで選択できます。", JString.ValueOf(3))));
							}
							if (type_ == TYPE_RESIDENT_CELL_LIST && ary2_.Size() >= 10 && ary2_.IndexOf(selected) == -1)
							{
								return Push(MakeDialog(StringUtil.Replace("最大\n<0>人まで選択できます。", JString.ValueOf(10))));
							}
							if (type_ == TYPE_RESIDENT_RECYCLE_LIST && ary2_.Size() >= main.AppData.RECYCLE_KOUKAN_TERM_VALUE[value3_] && ary2_.IndexOf(selected) == -1)
							{
								return Push(MakeDialog("これ以上選択できません"));
							}
							// The recycle exchange accepts only characters for which IsRare is
							// true.
							if (type_ == TYPE_RESIDENT_RECYCLE_LIST && !selected.GetCharacter().IsRare())
							{
								return Push(MakeDialog("★3.5以上のファイターを\n選択してください。"));
							}
							// Types 67 and 17 refuse humans in ary2_, the set the opener filled
							// with members to exclude.
							if (type_ == 67 && ary2_.IndexOf(selected) != -1)
							{
								dialog_ = MakeDialog("選択できません");
								return Push(dialog_);
							}
							if (type_ == 17 && ary2_.IndexOf(selected) != -1)
							{
								dialog_ = MakeDialog("選択できません");
								return Push(dialog_);
							}
							// The multi-select types toggle membership in ary2_; every other type
							// closes with the residents_ index of the choice.
							if (type_ == TYPE_RESIDENT_CELL_LIST || type_ == TYPE_SYUGYOU_RESIDENT_LIST || type_ == TYPE_RESIDENT_RECYCLE_LIST)
							{
								if (ary2_.IndexOf(selected) != -1)
								{
									ary2_.RemoveElement(selected);
								}
								else
								{
									ary2_.AddElement(selected);
								}
							}
							else
							{
								result_ = apdat_.residents_.IndexOf(selected);
								return Pop();
							}
						}
					}
					else if (value2_ == 1)
					{
						// Mode 1 opens detail pager 10 over ary3_ starting at the highlighted row.
						Human selected = (Human)ary3_.ElementAt(select_);
						if (selected != null)
						{
							SubForm detailForm = new SubForm(10);
							detailForm.ary1_ = ary3_;
							detailForm.human_ = (Human)ary3_.ElementAt(select_);
							detailForm.page_ = select_;
							return Push(detailForm);
						}
					}
					else if (value2_ == 2 && select_ >= 0 && select_ < ary3_.Size())
					{
						Human selected = (Human)ary3_.ElementAt(select_);
						int returnCount = 0;
						if (type_ == TYPE_RESIDENT_LIST_SKILL_RESET)
						{
							// Skill reset counts every skill but the first, matching the reset
							// itself, which keeps index 0: 3 skills give 2, and 1 skill gives the
							// no-skills message.
							returnCount = selected.skill_.Size() - 1;
							if (returnCount == 0)
							{
								return Push(MakeDialog("アイテムを使って覚えたスキルが\nありません"));
							}
							string message = StringUtil.Replace("選択したファイターの\nスキル<co=25,85,255><0>個</co>をアイテムに戻しますか？", JString.ValueOf(returnCount));
							dialog_ = MakeDialog(message, BUTTONSTR_HAI_IIE);
							return Push(dialog_);
						}
						if (type_ == TYPE_RESIDENT_LIST_NOURYOKU_RESET)
						{
							// Ability reset counts abilities whose data id does not appear in
							// column 1 of the kosei nouryoku_ table.
							KoseiData kosei = selected.GetKosei();
							for (int i = 0; i < selected.nouryoku_.Size(); i++)
							{
								Nouryoku nouryoku = selected.nouryoku_.ElementAt(i);
								NouryokuData nouryokuData = nouryoku.GetData();
								bool innate = false;
								for (int j = 0; j < kosei.nouryoku_.Length; j++)
								{
									if (kosei.nouryoku_[j][1] == nouryokuData.id_)
									{
										innate = true;
										break;
									}
								}
								if (!innate)
								{
									returnCount++;
								}
							}
							if (returnCount == 0)
							{
								return Push(MakeDialog("アイテムを使って覚えた能力が\nありません"));
							}
							string message = StringUtil.Replace("選択したファイターの\n能力<co=25,85,255><0>個</co>をアイテムに戻しますか？", JString.ValueOf(returnCount));
							dialog_ = MakeDialog(message, BUTTONSTR_HAI_IIE);
							return Push(dialog_);
						}
						// In mode 2 other types close at once with the residents_ index.
						result_ = apdat_.residents_.IndexOf(selected);
						return Pop();
					}
					// Reached only when OK was handled without leaving; select2_ goes back to -1.
					select2_ = -1;
				}
				else if (apdat_.IsPushSoftLabel(32))
				{
					// Soft label 32 opens the sort dialog with the current key value1_
					// preselected.
					select2_ = 0;
					dialog_ = new SubForm(31);
					dialog_.text_ = "ファイターの並び替え";
					dialog_.text2_ = TEXT_EDIT_SORT;
					dialog_.select_ = value1_;
					return Push(dialog_);
				}
			}
			else if (type_ == 18)
			{
				// Type 18 picks composition materials. Pages hold 18 residents, rounded up: a
				// limit of 40 gives 3 pages and 36 gives 2.
				int pageCount = apdat_.GetResidentLimitNum() / 18;
				if (apdat_.GetResidentLimitNum() % 18 != 0)
				{
					pageCount++;
				}
				if (dialog_ != null)
				{
					if (dialog_.type_ == 31)
					{
						if (dialog_.result_ != -1)
						{
							value1_ = dialog_.result_;
							ary3_ = apdat_.SortResidentList(ary3_, value1_);
						}
					}
					else if (dialog_.type_ == 10)
					{
						// After the detail pager returns, page_ moves to the page holding the new
						// select_: row 40 is on page 2.
						select_ = dialog_.page_;
						page_ = select_ / 18;
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyPulse(KEY_LEFT))
				{
					page_ = (page_ - 1 + pageCount) % pageCount;
				}
				else if (canvas_.CheckKeyPulse(KEY_RIGHT))
				{
					page_ = (page_ + 1 + pageCount) % pageCount;
				}
				else if (canvas_.CheckKeyPulse(KEY_OK))
				{
					// select2_ 2 confirms with result 1; the composition parent then copies this
					// form's list1_.
					if (select2_ == 2)
					{
						result_ = 1;
						return Pop();
					}
					if (select_ >= 0 && select_ < ary3_.Size())
					{
						Human selected = (Human)ary3_.ElementAt(select_);
						// Refused as materials: the base human_, the battle members passed in
						// ary2_, humans in training and favorites.
						if (selected == human_)
						{
							dialog_ = MakeDialog("強化するファイターは\n選択できません");
							return Push(dialog_);
						}
						if (ary2_.IndexOf(selected) != -1)
						{
							dialog_ = MakeDialog("出撃するファイターは\n選択できません");
							return Push(dialog_);
						}
						if (apdat_.IsSyugyouHuman(selected))
						{
							return Push(MakeDialog("修行中のファイターは\n選択できません。"));
						}
						if (selected.favorite_)
						{
							return Push(MakeDialog("お気に入り登録しているため\n売却できません。"));
						}
						// list1_ holds resident ids, with -1 for empty slots. The count leaves out
						// the chosen human, so removing one is allowed even with all 4 slots full:
						// 4 filled slots with the chosen one among them count as 3.
						int selectedCount = 0;
						int existingIndex = -1;
						for (int i = 0; i < list1_.Length; i++)
						{
							if (list1_[i] != -1)
							{
								selectedCount++;
							}
							if (list1_[i] == selected.id_)
							{
								selectedCount--;
								existingIndex = i;
							}
						}
						if (selectedCount >= 4)
						{
							return Push(MakeDialog(StringUtil.Replace("最大\n<0>個まで選択できます。", JString.ValueOf(4))));
						}
						if (existingIndex != -1)
						{
							list1_[existingIndex] = -1;
						}
						else
						{
							list1_[value2_] = selected.id_;
						}
						// value2_ moves to the first empty slot as the next slot to fill; with
						// none empty it keeps its old value.
						for (int i = 0; i < list1_.Length; i++)
						{
							if (list1_[i] == -1)
							{
								value2_ = i;
								break;
							}
						}
					}
					select2_ = -1;
				}
				else if (apdat_.IsPushSoftLabel(32))
				{
					select2_ = 0;
					dialog_ = new SubForm(31);
					dialog_.text_ = "ファイターの並び替え";
					dialog_.text2_ = TEXT_EDIT_SORT;
					dialog_.select_ = value1_;
					return Push(dialog_);
				}
			}
			else if (type_ == 20)
			{
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					result_ = select_;
					return Pop();
				}
			}
			else if (type_ == 31)
			{
				ScrollControl(selectButtons_.Length, selectButtons_.Length);
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					result_ = select_;
					return Pop();
				}
			}
			else if (type_ == TYPE_RESIDENT_GOUSEI)
			{
				// Type TYPE_RESIDENT_GOUSEI composes residents. Event 19 runs once.
				if (!apdat_.CheckAlreadyEvent(19))
				{
					apdat_.ExecEvent(19, null, null);
				}
				if (dialog_ != null)
				{
					// A resident chosen through list 67 becomes the base only while select_ is
					// still 7.
					if (dialog_.type_ == 67 && dialog_.result_ != -1)
					{
						int index = dialog_.result_;
						Human selected = apdat_.residents_.ElementAt(index);
						if (select_ == 7)
						{
							human_ = selected;
						}
					}
					else if (dialog_.type_ == 18 && dialog_.result_ != -1)
					{
						// The material picker's list is copied in with empty slots squeezed out,
						// so materials always fill list1_ from index 0.
						for (int i = 0; i < list1_.Length; i++)
						{
							list1_[i] = -1;
						}
						int count = 0;
						for (int i = 0; i < dialog_.list1_.Length; i++)
						{
							if (dialog_.list1_[i] != -1)
							{
								list1_[count++] = dialog_.list1_[i];
							}
						}
					}
					dialog_ = null;
				}
				apdat_.resCom_.seb[8].Frame();
				frame_ = (frame_ + 1) % int.MaxValue;
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					// Slots 0 to 3 open material picker 18 with list1_ copied except the tapped
					// slot. value2_ becomes the first empty slot at or before it: for [5, -1, 7,
					// -1] and slot 2 the copy is [5, -1, -1, -1] and value2_ is 1.
					if (select_ >= 0 && select_ < 4)
					{
						dialog_ = new SubForm(18);
						dialog_.text_ = "使うファイター";
						dialog_.list1_ = new int[4];
						for (int i = 0; i < dialog_.list1_.Length; i++)
						{
							dialog_.list1_[i] = -1;
						}
						for (int i = 0; i < list1_.Length; i++)
						{
							if (select_ != i)
							{
								dialog_.list1_[i] = list1_[i];
							}
						}
						if (dialog_.list1_[select_] == -1)
						{
							dialog_.value2_ = select_;
							for (int i = 0; i < select_; i++)
							{
								if (dialog_.list1_[i] == -1)
								{
									dialog_.value2_ = i;
									break;
								}
							}
						}
						// The base goes in human_ and the non-null battle members in ary2_, both
						// of which the picker refuses.
						dialog_.human_ = human_;
						dialog_.select_ = -1;
						Vector battleMembers = new Vector();
						for (int i = 0; i < apdat_.editResidents_.Length; i++)
						{
							if (apdat_.editResidents_[i] != null)
							{
								battleMembers.AddElement(apdat_.editResidents_[i]);
							}
						}
						dialog_.ary2_ = battleMembers;
						return Push(dialog_);
					}
					// Button 7 picks the base from list 67, with the current materials in ary2_ so
					// they cannot be chosen.
					if (select_ == 7)
					{
						dialog_ = new SubForm(67);
						dialog_.value2_ = 0;
						dialog_.text_ = "誰を強化しますか？";
						dialog_.ary2_ = new Vector();
						for (int i = 0; i < list1_.Length; i++)
						{
							if (list1_[i] != -1)
							{
								dialog_.ary2_.AddElement(apdat_.GetHuman(list1_[i]));
							}
						}
						return Push(dialog_);
					}
					if (select_ == 5)
					{
						dialog_ = MakeDialog("まだ");
						return Push(dialog_);
					}
					// Button 6 composes after checking, in order: a base, at least one material,
					// the base below its maximum level, and enough money.
					if (select_ == 6)
					{
						if (human_ == null)
						{
							return Push(MakeDialog("強化ファイターを\n選択してください。"));
						}
						int materialCount = 0;
						for (int i = 0; i < list1_.Length; i++)
						{
							if (list1_[i] != -1)
							{
								materialCount++;
							}
						}
						if (materialCount == 0)
						{
							return Push(MakeDialog("ファイターを\n選択してください。"));
						}
						if (human_.GetLevel() >= human_.GetLevelMax())
						{
							return Push(MakeDialog("最大レベルです。"));
						}
						// Exp is summed with GetGouseiExp against the base and the price with
						// GetGouseiPrice; money is checked before anything is removed, so a
						// shortfall consumes nothing.
						int totalExp = 0;
						int totalPrice = 0;
						for (int i = 0; i < list1_.Length; i++)
						{
							Human material = apdat_.GetHuman(list1_[i]);
							if (material != null)
							{
								totalExp += material.GetGouseiExp(human_);
								totalPrice += material.GetGouseiPrice();
							}
						}
						if (apdat_.GetMoney() < totalPrice)
						{
							return Push(MakeDialog("お金が足りません。"));
						}
						// Materials leave the residents and the battle list and are kept in order
						// for the type 30 animation, which receives them in ary1_ along with the
						// total exp in value1_.
						Vector consumed = new Vector();
						for (int i = 0; i < list1_.Length; i++)
						{
							Human material = apdat_.GetHuman(list1_[i]);
							if (material != null)
							{
								apdat_.RemoveHuman(material);
								apdat_.RemoveBattleResident(material);
								consumed.AddElement(material);
							}
						}
						apdat_.SubMoney(totalPrice);
						SubForm powerUpForm = new SubForm(30);
						powerUpForm.human_ = human_;
						powerUpForm.value1_ = totalExp;
						powerUpForm.ary1_ = consumed;
						// The material slots are cleared before the animation opens.
						for (int i = 0; i < list1_.Length; i++)
						{
							list1_[i] = -1;
						}
						return Push(powerUpForm);
					}
				}
			}
			else if (type_ == 30)
			{
				// On type 30, dialog_ is set only by the event 20 run at the finish, so a
				// returning dialog closes the form.
				if (dialog_ != null)
				{
					dialog_ = null;
					return Pop();
				}
				apdat_.resCom_.seb[8].Frame();
				// At maximum level no more exp can be added: value3_ is zeroed and frame_ jumps
				// past value2_ + POWERUP_FRAME.
				if (human_.GetLevel() >= human_.GetLevelMax())
				{
					value3_ = 0;
					frame_ = value2_ + POWERUP_FRAME;
				}
				// After a level-up frame2_ counts down while the animation is frozen; at 80
				// jingle_ becomes 7, and reaching 0 sets it back to 1, so the pause holds until
				// OK. The first OK drops it to 1 and the next to 0, which ends it.
				if (frame2_ > 0)
				{
					frame2_--;
					if (frame2_ == 80)
					{
						jingle_ = 7;
					}
					if (frame2_ == 0)
					{
						frame2_ = 1;
					}
					if (canvas_.CheckKeyPulse(KEY_OK))
					{
						if (frame2_ > 1)
						{
							frame2_ = 1;
						}
						else
						{
							frame2_ = 0;
						}
					}
					return true;
				}
				// OK before frame value2_ fast-forwards: the loop runs value2_ - frame_ steps in
				// one update, so every timed trigger still fires. At frame 10 with value2_ 70 it
				// runs 60 steps.
				int steps = 1;
				if (frame_ < value2_ && canvas_.CheckKeyPulse(KEY_OK))
				{
					steps = value2_ - frame_;
				}
				for (int step = 0; step < steps; step++)
				{
					frame_ = (frame_ + 1) % int.MaxValue;
					// Each qlist2_ entry is a bouncing icon starting at frame 5 + 4i; [0] counts
					// frames within the bounce and [1] counts bounces, which stop at 3.
					for (int i = 0; i < qlist2_.Length; i++)
					{
						if (frame_ < 5 + i * 4)
						{
							continue;
						}
						if (qlist2_[i][1] < 3)
						{
							qlist2_[i][0] = (qlist2_[i][0] + 1) % int.MaxValue;
							// The first bounce is 50 high; later ones use 50 / (bounces * 4), so
							// 12 and then 6. Each lasts 20 / (bounces + 1) frames: 20, 10, 6.
							int bounceHeight = 50;
							if (qlist2_[i][1] > 0)
							{
								bounceHeight = 50 / (qlist2_[i][1] * 4);
							}
							float previous = flist1_[i];
							flist1_[i] = AppData.GetParabolaValue((float)bounceHeight, 20 / (qlist2_[i][1] + 1), qlist2_[i][0] % (20 / (qlist2_[i][1] + 1) + 1));
							// A value that fell and reached 0 or below marks a landing, which
							// starts the next bounce from frame 0.
							if (previous > flist1_[i] && flist1_[i] <= 0f)
							{
								qlist2_[i][1]++;
								qlist2_[i][0] = 0;
							}
						}
					}
					for (int i = 0; i < list2_.Length; i++)
					{
						if (frame_ == list2_[i])
						{
							// list2_ holds trigger frames, an equal share per material. With 12
							// triggers and 3 materials each has 4, and indexes 3, 7 and 11 play
							// sound 15 instead of 8. Each trigger adds its list3_ exp to the total
							// and to the remainder.
							int perMaterial = list2_.Length / ary1_.Size();
							if (i % perMaterial == perMaterial - 1)
							{
								apdat_.PlaySe(15);
							}
							else
							{
								apdat_.PlaySe(8);
							}
							value1_ += list3_[i];
							value3_ += list3_[i];
						}
					}
					for (int i = 1; i < qlist3_.Length; i++)
					{
						// The gauge value fvalue1_ grows by 30 spread over the frames of the
						// qlist3_ segment whose [0] is -2.
						if (qlist3_[i][0] == -2 && frame_ >= qlist3_[i - 1][1] && frame_ < qlist3_[i][1])
						{
							fvalue1_ += 30f / (qlist3_[i][1] - qlist3_[i - 1][1]);
							break;
						}
					}
				}
				int oldLevel = human_.GetLevel();
				int expGain = 0;
				if (frame_ >= value2_ && value3_ > 0)
				{
					int elapsed = frame_ - value2_;
					// Same easing tally as the stage clear, over 60 frames, capped
					// by the exp left before the next level.
					int prevExp = Graph.Easing(0, value1_, 60, elapsed - 1, 0);
					int curExp = Graph.Easing(0, value1_, 60, elapsed, 0);
					expGain = curExp - prevExp;
					// Once more than 60 frames have passed and the easing has stopped moving, the
					// remainder is added at once.
					if (elapsed > 60 && curExp == prevExp && value3_ > 0)
					{
						expGain = value3_;
					}
					if (expGain > value3_)
					{
						expGain = value3_;
					}
					// As in the stage tally, the gain stops at the next level: needing 30 with 50
					// eased in adds 30 now.
					int expToNext = human_.GetNextExp(human_.GetLevel()) - (int)human_.exp_;
					if (expGain > expToNext)
					{
						expGain = expToNext;
					}
					value3_ -= expGain;
					human_.AddExp(expGain);
				}
				// A level change starts the POWERUP_FRAME pause handled above and plays sound 19.
				if (human_.GetLevel() != oldLevel)
				{
					frame2_ = POWERUP_FRAME;
					apdat_.PlaySe(19);
				}
				// Finishing needs the animation past value2_ and no exp left; the first finish
				// runs event 20 and keeps its dialog in dialog_, and later finishes close
				// directly.
				if (frame_ >= value2_ && value3_ == 0 && canvas_.CheckKeyPulse(KEY_OK))
				{
					if (!apdat_.CheckAlreadyEvent(20))
					{
						dialog_ = apdat_.ExecEvent(20, null, null);
						return true;
					}
					return Pop();
				}
			}
			else if (type_ == 32)
			{
				// Type 32 is a menu. select2_ remembers which entry opened the returning child, so
				// a pick from list 67 leads to composition and a pick from list 17 leads to
				// ability learning.
				if (dialog_ != null)
				{
					int dialogType = dialog_.type_;
					int dialogResult = dialog_.result_;
					dialog_ = null;
					if (select2_ == 0)
					{
						if (dialogType == 67 && dialogResult != -1)
						{
							Human human = apdat_.residents_.ElementAt(dialogResult);
							SubForm subForm = new SubForm(TYPE_RESIDENT_GOUSEI);
							subForm.human_ = human;
							return Push(subForm);
						}
					}
					else if (select2_ == 1 && dialogType == 17 && dialogResult != -1)
					{
						Human human = apdat_.residents_.ElementAt(dialogResult);
						SubForm subForm = new SubForm(TYPE_NOURYOKU_SYUUTOKU);
						subForm.human_ = human;
						return Push(subForm);
					}
				}
				// After FrameMenu reports a choice, frame2_ counts up to 10 before the entry acts;
				// it is then set to -1 and selectMenu_ to -1 so the next choice starts fresh.
				if (selectMenu_ != -1)
				{
					frame2_ = (frame2_ + 1) % int.MaxValue;
					if (frame2_ >= 10)
					{
						int menu = selectMenu_;
						selectMenu_ = -1;
						frame2_ = -1;
						if (menu == 0)
						{
							dialog_ = new SubForm(67);
							dialog_.value2_ = 0;
							dialog_.text_ = "誰を強化しますか？";
							apdat_.bgm_ = 4;
							return Push(dialog_);
						}
						if (menu == 1)
						{
							dialog_ = new SubForm(17);
							dialog_.value2_ = 2;
							dialog_.text_ = "誰が能力を覚えますか？";
							apdat_.bgm_ = 4;
							return Push(dialog_);
						}
						if (menu == 2)
						{
							return Push(new SubForm(46));
						}
						if (menu == 3)
						{
							return Push(new SubForm(TYPE_RESIDENT_CELL_LIST));
						}
						if (menu == 4)
						{
							SubForm subForm = new SubForm(17);
							subForm.value2_ = 1;
							return Push(subForm);
						}
						if (menu == 5)
						{
							SubForm subForm = new SubForm(TYPE_FRIEND_LIST);
							return Push(subForm);
						}
					}
				}
				// FrameMenu returns null until an entry is chosen; element 0 is the entry index.
				int[] menuResult = FrameMenu();
				if (menuResult != null)
				{
					int menuIndex = menuResult[0];
					select2_ = menuIndex;
					selectMenu_ = menuIndex;
				}
				// Event 18 runs once, only after event 17, and only from frame 10.
				if (frame_ >= 10 && apdat_.CheckAlreadyEvent(17) && !apdat_.CheckAlreadyEvent(18))
				{
					apdat_.ExecEvent(18, null, null);
				}
			}
			else if (type_ == 33)
			{
				// On type 33 a non-zero select2_ shows the offer wall and is reset so it fires
				// once.
				if (select2_ != 0)
				{
					select2_ = 0;
					TapjoyForm.ShowOfferwall();
					return true;
				}
				if (selectMenu_ != -1)
				{
					frame2_ = (frame2_ + 1) % int.MaxValue;
					if (frame2_ >= 10)
					{
						int menu = selectMenu_;
						selectMenu_ = -1;
						frame2_ = -1;
						if (menu == 6)
						{
							return Push(new BillingForm(2));
						}
						if (menu == 7)
						{
							// Menu 7 offers the stamina refill only while stamina is below its
							// maximum.
							if (apdat_.GetStamina() >= apdat_.GetStaminaMax())
							{
								return Push(MakeDialog("スタミナがいっぱいだよ"));
							}
							return Push(new SubForm(24));
						}
						if (menu == 8)
						{
							return Push(new SubForm(26));
						}
						if (menu == 9)
						{
							return Push(new SubForm(TYPE_ITEM_SHOP));
						}
						if (menu == 10)
						{
							return Push(new SubForm(TYPE_RECYCLE_SHOP_TOP));
						}
					}
				}
				int[] menuResult = FrameMenu();
				if (menuResult != null)
				{
					int menuIndex = menuResult[0];
					selectMenu_ = menuIndex;
				}
			}
			else if (type_ == 34)
			{
				// On type 34, the quit dialog marked with dialogId_ 200 and answered 0 removes
				// every form.
				if (dialog_ != null && dialog_.dialogId_ == 200 && dialog_.result_ == 0)
				{
					return formMan_.RemoveAllForms();
				}
				if (selectMenu_ != -1)
				{
					frame2_ = (frame2_ + 1) % int.MaxValue;
					if (frame2_ >= 10)
					{
						int menu = selectMenu_;
						selectMenu_ = -1;
						frame2_ = -1;
						if (menu == 11)
						{
							return Push(new FriendForm(2));
						}
						if (menu == 12)
						{
							// Menu 12 edits the player's name in an input panel. The callback runs
							// when input ends, and this update just returns true.
							text_ = MyFriend.GetInstance().GetFriendName();
							InputPanel inputPanel = new InputPanel(BririlinText.LT("名前(全角8文字)"), text_, 16, 2, null);
							inputPanel.SetItemName(BririlinText.LT("名前(全角8文字)").Trim());
							inputPanel.Show(canvas_, delegate(string ret)
							{
								try
								{
									// Only non-empty input replaces text_; the name is then
									// refused if blank after Trim or if IsEffectiveRegistName
									// rejects it, and saved otherwise.
									if (ret != null && StringEx.Length(ret) > 0)
									{
										text_ = ret;
									}
									if (StringEx.Length(text_.Trim()) == 0)
									{
										Push(MakeDialog(BririlinText.LT("空白以外で入力してください")));
									}
									else if (!FriendData.IsEffectiveRegistName(text_))
									{
										Push(MakeDialog(BririlinText.LT("利用できない文字があります")));
									}
									else
									{
										MyFriend.GetInstance().SetFriendName(text_);
									}
								}
								catch (System.Exception ex)
								{
									throw ex;
								}
								finally
								{
									// The finally block restores the soft labels from
									// configData_[type_] whichever way the callback ended.
									int leftLabel = configData_[type_][0];
									int rightLabel = configData_[type_][1];
									SetSoftLabel(AppData.softLabels_[leftLabel], AppData.softLabels_[rightLabel], null, null);
								}
							});
							return true;
						}
						if (menu == 13)
						{
							return Push(new SubForm(3));
						}
						if (menu == 14)
						{
							return Push(new SubForm(4));
						}
						if (menu == 15)
						{
							dialog_ = MakeDialog("ゲームを終了します", BUTTONSTR_HAI_IIE, 1);
							dialog_.dialogId_ = 200;
							return Push(dialog_);
						}
						if (menu == 16)
						{
							Canvas.OpenBrowser(Config.URL_SITE);
							return true;
						}
					}
				}
				int[] menuResult = FrameMenu();
				if (menuResult != null)
				{
					int menuIndex = menuResult[0];
					selectMenu_ = menuIndex;
				}
			}
			else if (type_ == TYPE_SKILL_LIST)
			{
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					result_ = select_;
					return Pop();
				}
			}
			else if (type_ == 38)
			{
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					// Type 38 toggles an ability, but only one whose enable_ is set. Equipping
					// needs GetCost plus the ability's cost within GetCostMax: 8 used of 10 with a
					// cost-3 ability gives 11 and is refused.
					Nouryoku nouryoku = (Nouryoku)ary1_.ElementAt(select_);
					if (nouryoku.enable_)
					{
						if (nouryoku.IsEquip())
						{
							nouryoku.UnEquip();
						}
						else if (human_.GetCost() + nouryoku.GetCost() <= human_.GetCostMax())
						{
							nouryoku.Equip();
						}
						else
						{
							return Push(MakeDialog("コストが足りません。"));
						}
					}
				}
			}
			else if (type_ == TYPE_EDIT_ITEM)
			{
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					// Only type 1 items can be picked; the item's id is returned.
					StageItemData item = (StageItemData)ary1_.ElementAt(select_);
					if (item.type_ == 1)
					{
						result_ = item.id_;
						return Pop();
					}
					return Push(MakeDialog("ﾊﾞﾄﾙ用以外のｱｲﾃﾑは選択できません。"));
				}
			}
			else if (type_ == 46)
			{
				if (dialog_ != null)
				{
					// Type 46 uses items. When a resident is picked for a type 2 or 3 item, the
					// item at select_ is applied to that resident.
					if (dialog_.type_ == TYPE_ITEM_RESIDENT_LIST)
					{
						if (dialog_.result_ != -1)
						{
							StageItemData item = (StageItemData)ary1_.ElementAt(select_);
							Human resident = apdat_.residents_.ElementAt(dialog_.result_);
							dialog_ = null;
							if (item.type_ == 2)
							{
								// Skill items are refused when the skill is already known, when
								// IsItemUseCharaType rejects the character type, or when element_
								// is not -1 and differs from the resident's element.
								for (int i = 0; i < resident.skill_.Size(); i++)
								{
									Skill skill = resident.skill_.ElementAt(i);
									if (skill.GetAttackMotionData().id_ == item.skill_)
									{
										return Push(MakeDialog("すでに覚えています。"));
									}
								}
								if (!item.IsItemUseCharaType(resident.GetCharacter().type_))
								{
									return Push(MakeDialog("選択したファイターは\n覚えることができません。"));
								}
								if (item.element_ != -1 && item.element_ != resident.GetElement())
								{
									return Push(MakeDialog("属性が違うので\n覚えることができません。"));
								}
								// Stock is taken before the learn screen opens; the type 50 screen
								// adds the skill when it is dismissed.
								item.SubStock(1);
								dialog_ = new SubForm(50);
								dialog_.value1_ = item.id_;
								dialog_.human_ = resident;
								return Push(dialog_);
							}
							if (item.type_ == 3)
							{
								// Ability items are refused only when an enabled ability with the
								// same data id is already there.
								for (int i = 0; i < resident.nouryoku_.Size(); i++)
								{
									Nouryoku nouryoku = resident.nouryoku_.ElementAt(i);
									if (nouryoku.enable_ && nouryoku.GetData().id_ == item.nouryoku_)
									{
										return Push(MakeDialog("すでに覚えています。"));
									}
								}
								item.SubStock(1);
								dialog_ = new SubForm(TYPE_ITEM_NOURYOKU_OBOETA);
								dialog_.value1_ = item.id_;
								dialog_.human_ = resident;
								return Push(dialog_);
							}
						}
					}
					else if (dialog_.type_ == TYPE_RESIDENT_LIST_SKILL_RESET)
					{
						if (dialog_.result_ != -1)
						{
							// Skill reset uses one reset item, then walks the skills from the last
							// down to index 1, which is kept. Each skill returns one stock to the
							// first item whose skill_ matches its attackId_. Going backwards keeps
							// RemoveElementAt from shifting skills not yet visited; 3 skills
							// return 2.
							StageItemData item = (StageItemData)ary1_.ElementAt(select_);
							item.SubStock(1);
							Human resident = apdat_.residents_.ElementAt(dialog_.result_);
							int returnedCount = 0;
							for (int i = resident.skill_.Size() - 1; i >= 1; i--)
							{
								Skill skill = resident.skill_.ElementAt(i);
								for (int j = 0; j < apdat_.stageItemData_.Length; j++)
								{
									if (apdat_.stageItemData_[j] != null && apdat_.stageItemData_[j].skill_ == skill.attackId_)
									{
										apdat_.stageItemData_[j].AddStock(1);
										break;
									}
								}
								resident.skill_.RemoveElementAt(i);
								returnedCount++;
							}
							// Only the first skill remains, so the selected skill index goes back
							// to 0.
							resident.skillIndex_ = 0;
							string message = StringUtil.Replace("<0>個のスキルを\nアイテムに戻しました", JString.ValueOf(returnedCount));
							Push(MakeDialog(message));
							apdat_.PlaySe(14);
							// Stock changed, so the item list is reloaded and the scroll and
							// highlight reset.
							ary1_ = apdat_.GetResidentItemList();
							touchScroll_ = 0;
							numElements_ = ary1_.Size();
							numMaxElements_ = numElements_;
							select_ = -1;
							page_ = 0;
						}
					}
					else if (dialog_.type_ == TYPE_RESIDENT_LIST_NOURYOKU_RESET)
					{
						if (dialog_.result_ != -1)
						{
							// Ability reset works the same way over every index, returning and
							// removing only abilities missing from the kosei table.
							StageItemData item = (StageItemData)ary1_.ElementAt(select_);
							item.SubStock(1);
							Human resident = apdat_.residents_.ElementAt(dialog_.result_);
							KoseiData kosei = resident.GetKosei();
							int returnedCount = 0;
							for (int i = resident.nouryoku_.Size() - 1; i >= 0; i--)
							{
								Nouryoku nouryoku = resident.nouryoku_.ElementAt(i);
								NouryokuData nouryokuData = nouryoku.GetData();
								bool innate = false;
								for (int j = 0; j < kosei.nouryoku_.Length; j++)
								{
									if (kosei.nouryoku_[j][1] == nouryokuData.id_)
									{
										innate = true;
										break;
									}
								}
								if (!innate)
								{
									for (int j = 0; j < apdat_.stageItemData_.Length; j++)
									{
										if (apdat_.stageItemData_[j] != null && apdat_.stageItemData_[j].nouryoku_ == nouryokuData.id_)
										{
											apdat_.stageItemData_[j].AddStock(1);
											break;
										}
									}
									resident.nouryoku_.RemoveElementAt(i);
									returnedCount++;
								}
							}
							string message = StringUtil.Replace("<0>個の能力を\nアイテムに戻しました", JString.ValueOf(returnedCount));
							Push(MakeDialog(message));
							apdat_.PlaySe(14);
							ary1_ = apdat_.GetResidentItemList();
							touchScroll_ = 0;
							numElements_ = ary1_.Size();
							numMaxElements_ = numElements_;
							select_ = -1;
							page_ = 0;
						}
					}
					else
					{
						// Any other returning child also reloads the list, since it may have
						// changed stock.
						ary1_ = apdat_.GetResidentItemList();
						touchScroll_ = 0;
						numElements_ = ary1_.Size();
						numMaxElements_ = numElements_;
						select_ = -1;
						page_ = 0;
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					StageItemData item = (StageItemData)ary1_.ElementAt(select_);
					// Skill and ability items open the resident list with the item id in value3_.
					if (item.type_ == 2 || item.type_ == 3)
					{
						dialog_ = new SubForm(TYPE_ITEM_RESIDENT_LIST);
						dialog_.value3_ = item.id_;
						return Push(dialog_);
					}
					if (item.type_ == 5)
					{
						// Type 5 items with kouka 29 or 30 open the skill or ability reset list in
						// mode 2.
						if (item.CheckItemKouka(29))
						{
							dialog_ = new SubForm(TYPE_RESIDENT_LIST_SKILL_RESET);
							dialog_.value1_ = 0;
							dialog_.value2_ = 2;
							return Push(dialog_);
						}
						if (item.CheckItemKouka(30))
						{
							dialog_ = new SubForm(TYPE_RESIDENT_LIST_NOURYOKU_RESET);
							dialog_.value1_ = 0;
							dialog_.value2_ = 2;
							return Push(dialog_);
						}
						// Other type 5 items need a script: one stock is taken, and the script
						// runs followed by KaihukuZehhutyou on every resident only when the item
						// has kouka 25.
						if (item.itemScript_.Length > 0)
						{
							item.SubStock(1);
							if (item.CheckItemKouka(25))
							{
								apdat_.ExecuteScript(item.itemScript_, false, null, null, 0);
								for (int i = 0; i < apdat_.residents_.Size(); i++)
								{
									Human resident = apdat_.residents_.ElementAt(i);
									resident.KaihukuZehhutyou();
								}
							}
							ary1_ = apdat_.GetResidentItemList();
							touchScroll_ = 0;
							numElements_ = ary1_.Size();
							numMaxElements_ = numElements_;
							select_ = -1;
							page_ = 0;
						}
						else
						{
							return Push(MakeDialog("変だよ"));
						}
					}
					else
					{
						return Push(MakeDialog("ﾊﾞﾄﾙ用のｱｲﾃﾑは使用できません。"));
					}
				}
			}
			else if (type_ == TYPE_ITEM_RESIDENT_LIST)
			{
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					Human selected = (Human)ary3_.ElementAt(select_);
					result_ = apdat_.residents_.IndexOf(selected);
					return Pop();
				}
			}
			else if (type_ == TYPE_NOURYOKU_SYUUTOKU)
			{
				if (!apdat_.CheckAlreadyEvent(31))
				{
					apdat_.ExecEvent(31, null, null);
				}
				// TYPE_NOURYOKU_SYUUTOKU animates learning: page 1 plays one effect per ability,
				// page 2 applies them, page 3 is done.
				if (page_ == 1 || page_ == 2)
				{
					frame_ = (frame_ + 1) % int.MaxValue;
					if (page_ == 1)
					{
						// Each ary2_ entry is [progress, delay]: the delay counts down first,
						// sound 36 plays at progress 0, and the entry is removed at 48. Walking
						// backwards keeps RemoveElementAt safe.
						for (int i = ary2_.Size() - 1; i >= 0; i--)
						{
							int[] anim = (int[])ary2_.ElementAt(i);
							if (anim[1] > 0)
							{
								anim[1]--;
								continue;
							}
							if (anim[0] == 0)
							{
								apdat_.PlaySe(36);
							}
							anim[0]++;
							if (anim[0] >= 48)
							{
								ary2_.RemoveElementAt(i);
							}
						}
						// When every effect has finished, page 2 starts from frame 0.
						if (ary2_.Size() == 0)
						{
							page_ = 2;
							frame_ = 0;
						}
					}
					else if (page_ == 2)
					{
						if (frame_ == 1)
						{
							apdat_.PlaySe(19);
						}
						// At frame 30 each chosen ability is enabled if the learner already has
						// it, or added as a new enabled ability.
						if (frame_ >= 30)
						{
							for (int i = 0; i < ary1_.Size(); i++)
							{
								NouryokuData nouryokuData = (NouryokuData)ary1_.ElementAt(i);
								bool found = false;
								for (int j = 0; j < human_.nouryoku_.Size(); j++)
								{
									Nouryoku nouryoku = human_.nouryoku_.ElementAt(j);
									if (nouryoku.GetData() == nouryokuData)
									{
										nouryoku.enable_ = true;
										found = true;
										break;
									}
								}
								if (!found)
								{
									Nouryoku learned = new Nouryoku(nouryokuData, true);
									human_.nouryoku_.AddElement(learned);
								}
							}
							page_ = 3;
							frame_ = 0;
							// The donor human2_ is removed from the residents and the lists are
							// cleared; event 52 runs once and the soft labels come back.
							apdat_.RemoveHuman(human2_);
							human2_ = null;
							ary1_ = null;
							ary2_ = null;
							if (!apdat_.CheckAlreadyEvent(52))
							{
								apdat_.ExecEvent(52, null, null);
							}
							int leftLabel = configData_[type_][0];
							int rightLabel = configData_[type_][1];
							SetSoftLabel(AppData.softLabels_[leftLabel], AppData.softLabels_[rightLabel], null, null);
						}
					}
				}
				if (dialog_ != null)
				{
					// Picker 17 chooses the learner; picker 42 chooses the donor and then opens
					// the ability list with the donor in human_ and the learner in human2_.
					if (dialog_.type_ == 17 && dialog_.result_ != -1)
					{
						human_ = apdat_.residents_.ElementAt(dialog_.result_);
					}
					if (dialog_.type_ == 42 && dialog_.result_ != -1)
					{
						human2_ = apdat_.residents_.ElementAt(dialog_.result_);
						dialog_ = new SubForm(TYPE_NOURYOKU_SYUUTOKU_LIST);
						dialog_.human_ = human2_;
						dialog_.human2_ = human_;
						return Push(dialog_);
					}
					if (dialog_.type_ == TYPE_NOURYOKU_SYUUTOKU_LIST)
					{
						// The ability list returns -1 to drop the donor, or the chosen abilities
						// in its ary3_.
						if (dialog_.result_ == -1)
						{
							human2_ = null;
							ary1_ = null;
						}
						else
						{
							ary1_ = dialog_.ary3_;
						}
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					// Any OK resets page_ and frame_.
					page_ = 0;
					frame_ = 0;
					if (select_ == 100)
					{
						dialog_ = new SubForm(17);
						dialog_.value2_ = 2;
						dialog_.text_ = "誰が能力を覚えますか？";
						return Push(dialog_);
					}
					if (select_ == 200)
					{
						dialog_ = new SubForm(42);
						dialog_.value2_ = 0;
						dialog_.ary2_ = new Vector();
						dialog_.ary2_.AddElement(human_);
						return Push(dialog_);
					}
					// Button 300 with abilities chosen charges the sum of their money_, starts
					// page 1 and queues one effect per ability with delays 4, 14, 24, and blanks
					// both soft labels during the animation.
					if (select_ == 300 && ary1_ != null)
					{
						int totalMoney = 0;
						if (ary1_ != null)
						{
							for (int k = 0; k < ary1_.Size(); k++)
							{
								NouryokuData nouryokuData = (NouryokuData)ary1_.ElementAt(k);
								totalMoney += nouryokuData.money_;
							}
							if (apdat_.GetMoney() < totalMoney)
							{
								return Push(MakeDialog("お金が足りません。"));
							}
							apdat_.SubMoney(totalMoney);
						}
						page_ = 1;
						ary2_ = new Vector();
						for (int j = 0; j < ary1_.Size(); j++)
						{
							int[] value4 = new int[2]
							{
								0,
								4 + j * 10
							};
							ary2_.AddElement(value4);
						}
						SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[0], null, null);
					}
				}
			}
			else if (type_ == TYPE_NOURYOKU_SYUUTOKU_LIST)
			{
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					// On the ability list, select2_ other than 0 confirms: nothing chosen returns
					// -1, too little money shows a message, otherwise the number chosen is
					// returned.
					if (select2_ != 0)
					{
						if (ary3_.Size() == 0)
						{
							result_ = -1;
							return Pop();
						}
						int totalMoney = 0;
						for (int i = 0; i < ary3_.Size(); i++)
						{
							NouryokuData chosen = (NouryokuData)ary3_.ElementAt(i);
							totalMoney += chosen.money_;
						}
						if (totalMoney > apdat_.GetMoney())
						{
							return Push(MakeDialog("お金が足りません。"));
						}
						result_ = ary3_.Size();
						return Pop();
					}
					NouryokuData selected = (NouryokuData)ary1_.ElementAt(select_);
					// An ability toggles in ary3_ only when it is in none of ary4_, ary5_ and
					// ary2_.
					if (!ary4_.Contains(selected) && !ary5_.Contains(selected) && !ary2_.Contains(selected))
					{
						if (ary3_.Contains(selected))
						{
							ary3_.RemoveElement(selected);
						}
						else
						{
							ary3_.AddElement(selected);
						}
					}
				}
			}
			else if (type_ == TYPE_TAKARABAKO_LIST)
			{
				// TYPE_TAKARABAKO_LIST opens boxes. Event 12 runs once.
				if (!apdat_.CheckAlreadyEvent(12))
				{
					apdat_.ExecEvent(12, null, null);
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					// select2_ 100 opens the highlighted box; a type 2 box plays a movie instead
					// and nothing else changes.
					if (select2_ == 100)
					{
						select2_ = -1;
						Takarabako takarabako = (Takarabako)ary1_.ElementAt(select_);
						if (takarabako.type_ == 2)
						{
							TapjoyForm.ShowMovie();
							return true;
						}
						// Opening costs GetTicket medals; a shortfall opens the ticket-shortage
						// screen.
						if (apdat_.GetMedal() < takarabako.GetTicket())
						{
							dialog_ = new SubForm(TYPE_TICKET_TARINAI);
							return Push(dialog_);
						}
						// A type 0 box adds a resident and shows it, runs event 13 once with the
						// new id, and raises the counter in slot 61.
						if (takarabako.type_ == 0)
						{
							Human newResident = apdat_.AddResident(takarabako.id_);
							SubForm subForm = new SubForm(TYPE_NEW_RESIDENT);
							subForm.human_ = newResident;
							Push(subForm);
							if (!apdat_.CheckAlreadyEvent(13))
							{
								apdat_.ExecEvent(13, null, new int[1]
								{
									newResident.id_
								});
							}
							apdat_.save_.ints[61] = (SecureInt)AppData.ClampMax(apdat_.save_.ints[61] + 1, int.MaxValue);
							bool countAccess = system.BririlinService.GetInstance().IsStart() && !system.BririlinService.GetInstance().IsIllegalPackage() && JLocale.GetDefault().GetCountry() != "CN";
							if (countAccess)
							{
								system.BririlinService.GetInstance().AccessCounter(0, "ticket_takarabako_chara", 1, true);
							}
						}
						else if (takarabako.type_ == 1)
						{
							// A type 1 box adds one item stock and shows it; skill and ability
							// items raise the counters in slots 62 and 63.
							SubForm subForm = new SubForm(49);
							subForm.value1_ = takarabako.id_;
							subForm.value2_ = 1;
							Push(subForm);
							takarabako.GetStageItemData().AddStock(1);
							if (takarabako.GetStageItemData().type_ == 2)
							{
								apdat_.save_.ints[62] = (SecureInt)AppData.ClampMax(apdat_.save_.ints[62] + 1, int.MaxValue);
								bool countAccess = system.BririlinService.GetInstance().IsStart() && !system.BririlinService.GetInstance().IsIllegalPackage() && JLocale.GetDefault().GetCountry() != "CN";
								if (countAccess)
								{
									system.BririlinService.GetInstance().AccessCounter(0, "ticket_takarabako_skill", 1, true);
								}
							}
							else if (takarabako.GetStageItemData().type_ == 3)
							{
								apdat_.save_.ints[63] = (SecureInt)AppData.ClampMax(apdat_.save_.ints[63] + 1, int.MaxValue);
								bool countAccess = system.BririlinService.GetInstance().IsStart() && !system.BririlinService.GetInstance().IsIllegalPackage() && JLocale.GetDefault().GetCountry() != "CN";
								if (countAccess)
								{
									system.BririlinService.GetInstance().AccessCounter(0, "ticket_takarabako_nouryoku", 1, true);
								}
							}
						}
						// After the reward, medals are paid, the game is saved and the box is
						// removed from both apdat_.takarabako_ and ary1_, resetting the scroll.
						apdat_.SubMedal(takarabako.GetTicket());
						system.BririlinService.GetInstance().SaveAll();
						apdat_.takarabako_.RemoveElement(takarabako);
						ary1_.RemoveElementAt(select_);
						touchScroll_ = 0;
						numElements_ = ary1_.Size();
						numMaxElements_ = numElements_;
						scrollValue_ = 0;
					}
					// Every OK ends the update here, so OK never reaches the shared soft-label
					// checks.
					return true;
				}
				if (apdat_.IsPushSoftLabel(30))
				{
					// Leaving clears new_ on every box and drops type 2 boxes from ary1_.
					for (int l = 0; l < ary1_.Size(); l++)
					{
						Takarabako box = (Takarabako)ary1_.ElementAt(l);
						box.new_ = false;
					}
					for (int i = ary1_.Size() - 1; i >= 0; i--)
					{
						Takarabako box = (Takarabako)ary1_.ElementAt(i);
						if (box.type_ == 2)
						{
							ary1_.RemoveElementAt(i);
						}
					}
					PopAllSubForms();
					return true;
				}
				if (apdat_.IsPushSoftLabel(3))
				{
					for (int m = 0; m < ary1_.Size(); m++)
					{
						Takarabako box = (Takarabako)ary1_.ElementAt(m);
						box.new_ = false;
					}
					for (int i = ary1_.Size() - 1; i >= 0; i--)
					{
						Takarabako box = (Takarabako)ary1_.ElementAt(i);
						if (box.type_ == 2)
						{
							ary1_.RemoveElementAt(i);
						}
					}
					return Pop();
				}
			}
			else if (type_ == TYPE_ITEM_SHOP)
			{
				// TYPE_ITEM_SHOP sells items. Event 29 runs once.
				if (!apdat_.CheckAlreadyEvent(29))
				{
					apdat_.ExecEvent(29, null, null);
				}
				frame_ = (frame_ + 1) % int.MaxValue;
				apdat_.resCom_.seb[8].Frame();
				// A scroll of more than 4 since the previous update cancels the highlight, so a
				// drag is not read as a purchase: 10 to 16 cancels.
				if (JMath.Abs(value4_ - touchScroll_) > 4)
				{
					select_ = -1;
				}
				value4_ = touchScroll_;
				if (select_ != -1 && canvas_.CheckKeyPulse(KEY_OK))
				{
					// value2_ 1 marks the purchase feedback shown after a buy; the next OK only
					// dismisses it.
					if (value2_ == 1)
					{
						value2_ = 0;
					}
					else if (select_ >= 0 && select_ < ary1_.Size())
					{
						StageItemData stageItemData = (StageItemData)ary1_.ElementAt(select_);
						// purchaseType_ 0 items cost money; others cost medals and send a counter
						// named with the item id.
						if (stageItemData.purchaseType_ == 0)
						{
							if (apdat_.GetMoney() < stageItemData.price_)
							{
								return Push(MakeDialog("お金が足りません。"));
							}
							apdat_.SubMoney(stageItemData.price_);
						}
						else
						{
							if (apdat_.GetMedal() < stageItemData.price_)
							{
								SubForm pushForm = new SubForm(TYPE_TICKET_TARINAI);
								return Push(pushForm);
							}
							apdat_.SubMedal(stageItemData.price_);
							bool countAccess = system.BririlinService.GetInstance().IsStart() && !system.BririlinService.GetInstance().IsIllegalPackage() && JLocale.GetDefault().GetCountry() != "CN";
							if (countAccess)
							{
								system.BririlinService.GetInstance().AccessCounter(0, "ticket_item_" + stageItemData.id_, 1, true);
							}
						}
						// Buy returns a dialog or null; null counts as success and starts the
						// feedback with sound 36.
						dialog_ = stageItemData.Buy();
						if (dialog_ == null)
						{
							apdat_.PlaySe(36);
							frame_ = 0;
							value2_ = 1;
						}
						system.BririlinService.GetInstance().SaveAll();
					}
				}
				if (apdat_.IsPushSoftLabel(30))
				{
					// Leaving clears purchaseNew_ on every item in every group of ary2_.
					for (int i = 0; i < ary2_.Size(); i++)
					{
						Vector group = (Vector)ary2_.ElementAt(i);
						for (int j = 0; j < group.Size(); j++)
						{
							StageItemData groupItem = (StageItemData)group.ElementAt(j);
							groupItem.purchaseNew_ = false;
						}
					}
					PopAllSubForms();
					return true;
				}
				if (apdat_.IsPushSoftLabel(3))
				{
					for (int i = 0; i < ary2_.Size(); i++)
					{
						Vector group = (Vector)ary2_.ElementAt(i);
						for (int j = 0; j < group.Size(); j++)
						{
							StageItemData groupItem = (StageItemData)group.ElementAt(j);
							groupItem.purchaseNew_ = false;
						}
					}
					return Pop();
				}
			}
			else if (type_ == 49)
			{
				frame_ = (frame_ + 1) % int.MaxValue;
				apdat_.resCom_.seb[8].Frame();
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					return Pop();
				}
			}
			else if (type_ == 50)
			{
				frame_ = (frame_ + 1) % int.MaxValue;
				apdat_.resCom_.seb[8].Frame();
				// The type 50 learn screen ignores OK for 10 frames; an OK before frame 60 skips
				// to 60, and the next adds the item's skill and closes, running event 25 once.
				if (canvas_.CheckKeyPulse(KEY_OK) && frame_ >= 10)
				{
					if (frame_ < 60)
					{
						frame_ = 60;
					}
					else
					{
						StageItemData stageItemData = apdat_.stageItemData_[value1_];
						Skill learnedSkill = new Skill(apdat_.attackMotionData_[stageItemData.skill_]);
						human_.skill_.AddElement(learnedSkill);
						if (!apdat_.CheckAlreadyEvent(25))
						{
							apdat_.ExecEvent(25, null, null);
						}
						return Pop();
					}
				}
			}
			else if (type_ == TYPE_ITEM_NOURYOKU_OBOETA)
			{
				frame_ = (frame_ + 1) % int.MaxValue;
				apdat_.resCom_.seb[8].Frame();
				// The ability version enables an existing ability or adds a new enabled one, then
				// runs event 27 once.
				if (canvas_.CheckKeyPulse(KEY_OK) && frame_ >= 10)
				{
					if (frame_ < 60)
					{
						frame_ = 60;
					}
					else
					{
						StageItemData stageItemData = apdat_.stageItemData_[value1_];
						NouryokuData nouryokuData = apdat_.nouryokuData_[stageItemData.nouryoku_];
						bool found = false;
						for (int n = 0; n < human_.nouryoku_.Size(); n++)
						{
							Nouryoku nouryoku = human_.nouryoku_.ElementAt(n);
							if (nouryoku.GetData() == nouryokuData)
							{
								nouryoku.enable_ = true;
								found = true;
								break;
							}
						}
						if (!found)
						{
							Nouryoku learned = new Nouryoku(nouryokuData, true);
							human_.nouryoku_.AddElement(learned);
						}
						if (!apdat_.CheckAlreadyEvent(27))
						{
							apdat_.ExecEvent(27, null, null);
						}
						return Pop();
					}
				}
			}
			else if (type_ == 52)
			{
				// Type 52 lists achievements. Event 22 runs once.
				if (!apdat_.CheckAlreadyEvent(22))
				{
					apdat_.ExecEvent(22, null, null);
				}
				if (canvas_.CheckKeyPulse(KEY_OK) && select_ >= 0 && select_ < ary1_.Size())
				{
					ZissekiData zissekiData = (ZissekiData)ary1_.ElementAt(select_);
					// A completed achievement has its count_ raised and pays out by pointType_: 0
					// medals, 1 research points, anything else runs its first script.
					if (zissekiData.IsTassei())
					{
						zissekiData.count_++;
						if (zissekiData.pointType_ == 0)
						{
							apdat_.AddMedal(zissekiData.point_, 0);
							SubForm pushForm = new SubForm(TYPE_ZISSEKI_GET);
							pushForm.value1_ = zissekiData.point_;
							Push(pushForm);
							// A failed save is logged only when Config.PRINT is set and otherwise
							// ignored; the reward has already been applied.
							try
							{
								system.BririlinService.GetInstance().SaveAll();
							}
							catch (System.Exception ex)
							{
								if (Config.PRINT)
								{
									Log.Info(ex);
								}
							}
						}
						else if (zissekiData.pointType_ == 1)
						{
							apdat_.AddResearchPoint(zissekiData.point_);
							SubForm pushForm = new SubForm(TYPE_ZISSEKI_GET_RESEARCH_POINT);
							pushForm.value1_ = zissekiData.point_;
							Push(pushForm);
							try
							{
								system.BririlinService.GetInstance().SaveAll();
							}
							catch (System.Exception ex)
							{
								if (Config.PRINT)
								{
									Log.Info(ex);
								}
							}
						}
						else
						{
							apdat_.ExecuteScript(zissekiData.execScript_[0], false, null, null);
							try
							{
								system.BririlinService.GetInstance().SaveAll();
							}
							catch (System.Exception ex)
							{
								if (Config.PRINT)
								{
									Log.Info(ex);
								}
							}
						}
						return true;
					}
				}
			}
			else if (type_ == TYPE_ZISSEKI_GET || type_ == 66 || type_ == TYPE_ZISSEKI_GET_RESEARCH_POINT || type_ == TYPE_GETSUGAKU_LOGIN_BONUS || type_ == TYPE_RESEARCH_POINT_GET)
			{
				frame_ = (frame_ + 1) % int.MaxValue;
				// These reward screens skip to frame 17 on key 65 with Config.DEBUG_CMD. OK before
				// frame 60 jumps to 60 and a later OK closes; the achievement version runs event
				// 23 once.
				if (Config.DEBUG_CMD && canvas_.CheckKeyState(65))
				{
					frame_ = 17;
				}
				apdat_.resCom_.seb[8].Frame();
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					if (frame_ < 60)
					{
						frame_ = 60;
					}
					else
					{
						if (type_ == TYPE_ZISSEKI_GET && !apdat_.CheckAlreadyEvent(23))
						{
							apdat_.ExecEvent(23, null, null);
						}
						return Pop();
					}
				}
			}
			else if (type_ == 54)
			{
				// On type 54 a returning type 14 confirm passes its answer up and closes this
				// form.
				if (dialog_ != null)
				{
					if (dialog_.type_ == 14)
					{
						result_ = dialog_.result_;
						return Pop();
					}
					dialog_ = null;
				}
				if (selectMenu_ != -1)
				{
					frame2_ = (frame2_ + 1) % int.MaxValue;
					if (frame2_ >= 10)
					{
						int menu = selectMenu_;
						selectMenu_ = -1;
						frame2_ = -1;
						if (menu == 17)
						{
							dialog_ = new SubForm(14);
							return Push(dialog_);
						}
						if (menu == 18)
						{
							return Pop();
						}
						if (menu == 13)
						{
							return Push(new SubForm(3));
						}
						if (menu == 14)
						{
							return Push(new SubForm(4));
						}
					}
				}
				int[] menuResult = FrameMenu();
				if (menuResult != null)
				{
					int menuIndex = menuResult[0];
					select2_ = menuIndex;
					selectMenu_ = menuIndex;
				}
			}
			else if (type_ == TYPE_NEW_GAME)
			{
				// TYPE_NEW_GAME waits while the server thread runs (threadState_ 1); on success it
				// pushes FriendForm(16), and on failure it clears the state so the screen can be
				// used again.
				if (threadState_ == 1)
				{
					return true;
				}
				if (threadState_ == 2)
				{
					threadState_ = 0;
					friendForm_ = new FriendForm(16);
					return Push(friendForm_);
				}
				if (threadState_ == 3)
				{
					threadState_ = 0;
				}
				// The FriendForm is pushed again until its result is not -1, and then this form
				// closes.
				if (friendForm_ != null)
				{
					if (friendForm_.result_ != -1)
					{
						return Pop();
					}
					friendForm_ = new FriendForm(16);
					return Push(friendForm_);
				}
				if (canvas_.CheckKeyPulse(KEY_RIGHT))
				{
					page_ = (page_ + 1) % ary1_.Size();
				}
				else if (canvas_.CheckKeyPulse(KEY_LEFT))
				{
					page_ = (page_ - 1 + ary1_.Size()) % ary1_.Size();
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					// Button 100 edits the name in text2_ through an input panel, with the same
					// checks as the name menu.
					if (select_ == 100)
					{
						text_ = text2_;
						InputPanel inputPanel = new InputPanel(BririlinText.LT("名前(全角8文字)"), text_, 16, 2, null);
						inputPanel.SetItemName(BririlinText.LT("名前(全角8文字)").Trim());
						inputPanel.Show(canvas_, delegate(string ret)
						{
							try
							{
								if (ret != null && StringEx.Length(ret) > 0)
								{
									text_ = ret;
								}
								if (StringEx.Length(text_.Trim()) == 0)
								{
									Push(MakeDialog(BririlinText.LT("空白以外で入力してください")));
								}
								else if (!FriendData.IsEffectiveRegistName(text_))
								{
									Push(MakeDialog(BririlinText.LT("利用できない文字があります")));
								}
								else
								{
									text2_ = text_;
								}
							}
							catch (System.Exception ex)
							{
								throw ex;
							}
							finally
							{
								int leftLabel = configData_[type_][0];
								int rightLabel = configData_[type_][1];
								SetSoftLabel(AppData.softLabels_[leftLabel], AppData.softLabels_[rightLabel], null, null);
							}
						});
						return true;
					}
					// Button 200 needs a name: it starts a new game, stores the name, sets the
					// leader's character from the shown page and starts the server refresh thread.
					if (select_ == 200 && text2_.Length > 0)
					{
						system.BririlinService.GetInstance().NewGame(false);
						MyFriend.GetInstance().SetFriendName(text2_);
						Character character = (Character)ary1_.ElementAt(page_);
						Human leader = apdat_.GetLeader();
						leader.characterIndex_ = character.id_;
						leader.InitializeValue();
						// The thread sets threadState_ to 2 after RefreshServerInfo, or to 3 and
						// pushes an error dialog; th_ is cleared either way.
						th_ = new JThread(delegate
						{
							try
							{
								apdat_.RefreshServerInfo();
								threadState_ = 2;
							}
							catch (System.Exception ex)
							{
								if (Config.PRINT)
								{
									Log.Info(ex);
								}
								threadState_ = 3;
								Push(MyFormBase.MakeErrorDialog(Http.PopErrorText(), null));
							}
							finally
							{
								th_ = null;
							}
						});
						threadState_ = 1;
						th_.Start();
						return true;
					}
				}
			}
			else if (type_ == 56)
			{
				// Type 56 picks a friend for a sortie. A finished ID lookup either reports that
				// nothing was found or adds the friend to MyFriend and offers the type 59 add
				// screen.
				if (threadState_ == 1)
				{
					return true;
				}
				if (threadState_ == 2)
				{
					threadState_ = 0;
					SetSoftLabel(AppData.softLabels_[configData_[type_][0]], AppData.softLabels_[configData_[type_][1]], null, null);
					if (human2_ == null)
					{
						return Push(MakeDialog(MyFormBase.LT("指定したIDのフレンドが\n見つかりませんでした。")));
					}
					if (!MyFriend.GetInstance().friends_.Contains(human2_.friend_))
					{
						MyFriend.GetInstance().friends_.AddElement(human2_.friend_);
					}
					dialog_ = new SubForm(59);
					dialog_.human_ = human2_;
					return Push(dialog_);
				}
				// A failed lookup closes this form; the thread has already pushed its error
				// dialog.
				if (threadState_ == 3)
				{
					threadState_ = 0;
					page_ = 0;
					return Pop();
				}
				// After the friend refresh returns, MyFriend's friends missing from the resident
				// friend list in ary1_[1] are appended to the friend list in ary1_[0].
				if (friendForm_ != null)
				{
					Vector friendHumans = (Vector)ary1_.ElementAt(0);
					Vector residentFriends = (Vector)ary1_.ElementAt(1);
					friendForm_ = null;
					MyFriend myFriend = MyFriend.GetInstance();
					for (int i = 0; i < myFriend.friends_.Size(); i++)
					{
						Friend friend = myFriend.friends_.ElementAt(i);
						if (!residentFriends.Contains(friend.GetHuman()))
						{
							friendHumans.AddElement(friend.GetHuman());
						}
					}
					numElements_ = friendHumans.Size();
					numMaxElements_ = numElements_;
				}
				if (!apdat_.CheckAlreadyEvent(43))
				{
					apdat_.ExecEvent(43, null, null);
				}
				if (dialog_ != null)
				{
					// A type 59 answer of 0 or a non -1 result from the info screen chooses that
					// human and closes with result 1.
					if (dialog_.type_ == 59)
					{
						if (dialog_.result_ == 0)
						{
							human_ = dialog_.human_;
							result_ = 1;
							return Pop();
						}
					}
					else if (dialog_.type_ == TYPE_FRIEND_INFO && dialog_.result_ != -1)
					{
						human_ = dialog_.human_;
						result_ = 1;
						return Pop();
					}
					dialog_ = null;
				}
				// value1_ 0 pushes FriendForm(17) once on the first update.
				if (value1_ == 0)
				{
					value1_ = 1;
					friendForm_ = new FriendForm(17);
					return Push(friendForm_);
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					// select2_ other than 0 opens ID input. Own ID, a friend who is already a
					// resident, or one still in recast is refused; any other ID is looked up on a
					// thread.
					if (select2_ != 0)
					{
						select2_ = 0;
						canvas_.UpdateSoftLabel();
						text_ = string.Empty;
						InputPanel inputPanel = new InputPanel(BririlinText.LT("フレンドのID"), text_, 12, 0, BririlinText.LT("フレンドのID ").Trim());
						inputPanel.Show(canvas_, delegate(string ret)
						{
							try
							{
								if (ret != null && ret.Equals(MyFriend.GetInstance().GetFriendID()))
								{
									Push(MakeDialog(MyFormBase.LT("あなたのﾌﾚﾝﾄﾞIDです。")));
									return;
								}
								if (ret != null && StringEx.Length(ret) > 0)
								{
									text_ = ret;
								}
								if (text_ != null && StringEx.Length(text_.Trim()) > 0)
								{
									Friend knownFriend = MyFriend.GetInstance().GetFriend(text_);
									if (knownFriend != null)
									{
										Human friendHuman = knownFriend.GetHuman();
										if (apdat_.GetResidentFriendList().Contains(friendHuman))
										{
											Push(MakeDialog(MyFormBase.LT("既に入学しています。")));
											return;
										}
										if (apdat_.GetFriendRecastTime(knownFriend) > -1)
										{
											string recastMessage = StringUtil.Replace("あと<0>後に\n利用できます。", apdat_.GetTimeString(apdat_.GetFriendRecastTime(knownFriend)));
											Push(MakeDialog(recastMessage));
											return;
										}
									}
									human2_ = null;
									th_ = new JThread(delegate
									{
										try
										{
											Vector<string> ids = new Vector<string>();
											ids.AddElement(text_);
											Vector<Friend> found = MyFriend.GetInstance().CgiGetFriendDataList(ids, false);
											if (found.Size() > 0)
											{
												Friend foundFriend = found.FirstElement();
												human2_ = foundFriend.GetHuman();
											}
											threadState_ = 2;
										}
										catch (System.Exception ex)
										{
											if (Config.PRINT)
											{
												Log.Info(ex);
											}
											// On lookup failure the thread pops the form and
											// pushes the error dialog itself.
											threadState_ = 3;
											Pop();
											Push(MyFormBase.MakeErrorDialog(Http.PopErrorText(), null));
										}
										finally
										{
											th_ = null;
										}
									});
									threadState_ = 1;
									th_.Start();
								}
							}
							catch (System.Exception ex)
							{
								throw ex;
							}
							finally
							{
								SetSoftLabel(AppData.softLabels_[configData_[type_][0]], AppData.softLabels_[configData_[type_][1]], null, null);
								formMan_.DrawAllForms();
							}
						});
						return true;
					}
					// A listed friend still in recast shows the wait time; otherwise it becomes
					// human_ with result 1.
					Vector pageHumans = (Vector)ary1_.ElementAt(page_);
					Human selected = (Human)pageHumans.ElementAt(select_);
					if (apdat_.GetFriendRecastTime(selected.friend_) > -1)
					{
						string message = StringUtil.Replace("あと<0>後に\n利用できます。", apdat_.GetTimeString(apdat_.GetFriendRecastTime(selected.friend_)));
						return Push(MakeDialog(message));
					}
					human_ = selected;
					result_ = 1;
					return Pop();
				}
			}
			else if (type_ == TYPE_FRIEND_LIST)
			{
				// TYPE_FRIEND_LIST shares the lookup handling of type 56.
				if (threadState_ == 1)
				{
					return true;
				}
				if (threadState_ == 2)
				{
					threadState_ = 0;
					SetSoftLabel(AppData.softLabels_[configData_[type_][0]], AppData.softLabels_[configData_[type_][1]], null, null);
					if (human2_ == null)
					{
						return Push(MakeDialog(MyFormBase.LT("指定したIDのフレンドが\n見つかりませんでした。")));
					}
					if (!MyFriend.GetInstance().friends_.Contains(human2_.friend_))
					{
						MyFriend.GetInstance().friends_.AddElement(human2_.friend_);
					}
					dialog_ = new SubForm(59);
					dialog_.human_ = human2_;
					return Push(dialog_);
				}
				if (threadState_ == 3)
				{
					threadState_ = 0;
					page_ = 0;
					return Pop();
				}
				if (dialog_ != null)
				{
					if (dialog_.type_ == 59)
					{
						if (dialog_.result_ == 0)
						{
							// A friend accepted through type 59 is appended to ary3_ and the
							// counts are reset to its new size.
							ary3_.AddElement(dialog_.human_);
							numElements_ = ((Vector)ary1_.ElementAt(page_)).Size();
							numMaxElements_ = numElements_;
							touchScroll_ = 0;
							numElements_ = ary3_.Size();
							numMaxElements_ = numElements_;
							select_ = -1;
						}
					}
					else if (ary3_.Size() != ary4_.Size())
					{
						numElements_ = ((Vector)ary1_.ElementAt(page_)).Size();
						numMaxElements_ = numElements_;
						touchScroll_ = 0;
						numElements_ = ary3_.Size();
						numMaxElements_ = numElements_;
						select_ = -1;
					}
					else if (dialog_.result_ != -1)
					{
						human_ = (Human)ary3_.ElementAt(select_);
						result_ = 1;
						return Pop();
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					// select3_ other than -1 opens the info screen; value1_ 1 is passed as mode 0
					// and 0 as mode 1.
					if (select3_ != -1)
					{
						select3_ = -1;
						dialog_ = new SubForm(TYPE_FRIEND_INFO);
						dialog_.ary1_ = ary3_;
						dialog_.human_ = (Human)ary3_.ElementAt(select_);
						dialog_.page_ = select_;
						ary4_ = new Vector();
						for (int i = 0; i < ary3_.Size(); i++)
						{
							ary4_.AddElement(ary3_.ElementAt(i));
						}
						if (value1_ == 1)
						{
							dialog_.value1_ = 0;
						}
						if (value1_ == 0)
						{
							dialog_.value1_ = 1;
						}
						return Push(dialog_);
					}
					if (select2_ != 0)
					{
						select2_ = 0;
						// Adding a friend is refused once apdat_.friends_ has reached
						// GetFriendLimitNum.
						if (apdat_.friends_.Size() >= apdat_.GetFriendLimitNum())
						{
							return Push(MakeDialog("フレンドがいっぱいです。"));
						}
						canvas_.UpdateSoftLabel();
						text_ = string.Empty;
						InputPanel inputPanel = new InputPanel(BririlinText.LT("フレンドのID"), text_, 12, 0, BririlinText.LT("フレンドのID ").Trim());
						inputPanel.Show(canvas_, delegate(string ret)
						{
							try
							{
								if (ret != null && ret.Equals(MyFriend.GetInstance().GetFriendID()))
								{
									Push(MakeDialog(MyFormBase.LT("あなたのﾌﾚﾝﾄﾞIDです。")));
								}
								else
								{
									if (ret != null && StringEx.Length(ret) > 0)
									{
										text_ = ret;
									}
									if (text_ != null && StringEx.Length(text_.Trim()) > 0)
									{
										Friend knownFriend = MyFriend.GetInstance().GetFriend(text_);
										if (knownFriend != null)
										{
											Human friendHuman = knownFriend.GetHuman();
											if (apdat_.GetResidentFriendList().Contains(friendHuman))
											{
												Push(MakeDialog(MyFormBase.LT("既に入学しています。")));
												return;
											}
										}
										human2_ = null;
										th_ = new JThread(delegate
										{
											try
											{
												Vector<string> ids = new Vector<string>();
												ids.AddElement(text_);
												Vector<Friend> found = MyFriend.GetInstance().CgiGetFriendDataList(ids, false);
												if (found.Size() > 0)
												{
													Friend foundFriend = found.FirstElement();
													human2_ = foundFriend.GetHuman();
												}
												threadState_ = 2;
											}
											catch (System.Exception ex)
											{
												if (Config.PRINT)
												{
													Log.Info(ex);
												}
												threadState_ = 3;
												Pop();
												Push(MyFormBase.MakeErrorDialog(Http.PopErrorText(), null));
											}
											finally
											{
												th_ = null;
											}
										});
										threadState_ = 1;
										th_.Start();
									}
								}
							}
							catch (System.Exception ex)
							{
								throw ex;
							}
							finally
							{
								SetSoftLabel(AppData.softLabels_[configData_[type_][0]], AppData.softLabels_[configData_[type_][1]], null, null);
								formMan_.DrawAllForms();
							}
						});
						return true;
					}
					// value1_ 1 checks recast before picking; value1_ 0 opens the info screen
					// instead; any other value picks at once.
					if (value1_ == 1)
					{
						Human selected = (Human)ary3_.ElementAt(select_);
						if (apdat_.GetFriendRecastTime(selected.friend_) > -1)
						{
							string message = StringUtil.Replace("あと<0>後に\n利用できます。", apdat_.GetTimeString(apdat_.GetFriendRecastTime(selected.friend_)));
							return Push(MakeDialog(message));
						}
					}
					if (value1_ == 0)
					{
						ary4_ = new Vector();
						for (int i = 0; i < ary3_.Size(); i++)
						{
							ary4_.AddElement(ary3_.ElementAt(i));
						}
						dialog_ = new SubForm(TYPE_FRIEND_INFO);
						dialog_.ary1_ = ary3_;
						dialog_.human_ = (Human)ary3_.ElementAt(select_);
						dialog_.page_ = select_;
						dialog_.value1_ = 1;
						return Push(dialog_);
					}
					human_ = (Human)ary3_.ElementAt(select_);
					result_ = 1;
					return Pop();
				}
			}
			else if (type_ == TYPE_FRIEND_OWAKARE_LIST)
			{
				if (dialog_ != null)
				{
					// TYPE_FRIEND_OWAKARE_LIST closes when its info child returns, passing a non
					// -1 result and its human up.
					if (dialog_.result_ != -1)
					{
						result_ = dialog_.result_;
						human_ = dialog_.human_;
					}
					return Pop();
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					dialog_ = new SubForm(TYPE_FRIEND_INFO);
					dialog_.ary1_ = ary3_;
					dialog_.human_ = (Human)ary3_.ElementAt(select_);
					dialog_.page_ = select_;
					dialog_.value1_ = 1;
					return Push(dialog_);
				}
			}
			else if (type_ == 59)
			{
				// On type 59, a returning dialog answered 0 that is not the farewell list opens
				// the farewell list for human_.
				if (dialog_ != null)
				{
					if (dialog_.type_ != TYPE_FRIEND_OWAKARE_LIST && dialog_.result_ == 0)
					{
						dialog_ = new SubForm(TYPE_FRIEND_OWAKARE_LIST);
						dialog_.human_ = human_;
						return Push(dialog_);
					}
					dialog_ = null;
				}
				frame_ = (frame_ + 1) % int.MaxValue;
				if (canvas_.CheckKeyRepeat(KEY_RIGHT))
				{
					select_ = (select_ + 1) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyRepeat(KEY_LEFT))
				{
					select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
				}
				else if (canvas_.CheckKeyPulse(KEY_OK) || (Config.DEBUG_CMD && canvas_.CheckKeyState(65)))
				{
					if (select_ == 0)
					{
						// Adding is refused when friends are full: mode_ 0 blocks once the count
						// is above the limit, mode_ 1 once it reaches it; with a limit of 20,
						// mode_ 0 blocks at 21 and mode_ 1 at 20.
						if (mode_ == 0 && apdat_.GetResidentFriendList().Size() > apdat_.GetFriendLimitNum())
						{
							dialog_ = MakeDialog("フレンドがいっぱいです。\n他のフレンドとお別れしますか？？", BUTTONSTR_HAI_IIE);
							return Push(dialog_);
						}
						if (mode_ == 1 && apdat_.GetResidentFriendList().Size() >= apdat_.GetFriendLimitNum())
						{
							dialog_ = MakeDialog("フレンドがいっぱいです。\n他のフレンドとお別れしますか？？", BUTTONSTR_HAI_IIE);
							return Push(dialog_);
						}
						// Accepting sets bit 1 of the friend flag, adds the friend and closes with
						// 0; the other button closes with 1.
						int flag = human_.friend_.flag_.Get();
						flag = BitUtil.On(flag, 1);
						human_.friend_.flag_ = new SecureInt(flag);
						apdat_.AddFriend(human_);
						result_ = 0;
						return Pop();
					}
					result_ = 1;
					return Pop();
				}
			}
			else if (type_ == TYPE_FRIEND_BONUS)
			{
				if (dialog_ != null && dialog_.type_ == TYPE_FRIEND_INFO)
				{
					// On TYPE_FRIEND_BONUS, a non -1 info result opens the add screen with mode_
					// 1.
					if (dialog_.result_ != -1)
					{
						dialog_ = null;
						Human selected = (Human)ary3_.ElementAt(select_);
						SubForm pushForm = new SubForm(59);
						pushForm.human_ = selected;
						pushForm.mode_ = 1;
						return Push(pushForm);
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					dialog_ = new SubForm(TYPE_FRIEND_INFO);
					dialog_.ary1_ = ary3_;
					dialog_.human_ = (Human)ary3_.ElementAt(select_);
					dialog_.page_ = select_;
					dialog_.value1_ = 3;
					return Push(dialog_);
				}
				if (apdat_.IsPushSoftLabel(3))
				{
					// Leaving clears bit 12 of every listed friend's flag.
					for (int i = 0; i < ary3_.Size(); i++)
					{
						Human friendHuman = (Human)ary3_.ElementAt(i);
						if (BitUtil.Check(friendHuman.friend_.flag_.Get(), 12))
						{
							int flag = friendHuman.friend_.flag_.Get();
							flag = BitUtil.Off(flag, 12);
							friendHuman.friend_.flag_ = new SecureInt(flag);
						}
					}
					return Pop();
				}
			}
			else if (type_ == 44)
			{
				// Type 44 manages training boxes. Event 42 runs once.
				if (!apdat_.CheckAlreadyEvent(42))
				{
					apdat_.ExecEvent(42, null, null);
				}
				if (dialog_ != null)
				{
					if (dialog_.type_ == TYPE_SYUGYOU_CONFIRM)
					{
						// A confirmed training setup starts the highlighted box with the map group
						// from value1_ and the residents from ary1_.
						if (dialog_.result_ != -1)
						{
							Syugyou syugyou = (Syugyou)ary1_.ElementAt(select_);
							syugyou.Setup(apdat_.mapgroupData_[dialog_.value1_], dialog_.ary1_);
						}
					}
					else if (dialog_.result_ == 0)
					{
						// Any other dialog answered 0 is the unlock question: medals are paid, the
						// box is enabled, event 48 runs and the game is saved.
						Syugyou syugyou = (Syugyou)ary1_.ElementAt(select_);
						apdat_.SubMedal(syugyou.GetOpenCost());
						syugyou.enable_ = true;
						apdat_.ExecEvent(48, null, null);
						system.BririlinService.GetInstance().SaveAll();
						bool countAccess = system.BririlinService.GetInstance().IsStart() && !system.BririlinService.GetInstance().IsIllegalPackage() && JLocale.GetDefault().GetCountry() != "CN";
						if (countAccess)
						{
							system.BririlinService.GetInstance().AccessCounter(0, "ticket_syugyou_open", 1, true);
						}
					}
					dialog_ = null;
				}
				// Before any input, the first finished box pushes its result screen.
				for (int i = 0; i < apdat_.syugyouList_.Size(); i++)
				{
					Syugyou syugyou = apdat_.syugyouList_.ElementAt(i);
					if (syugyou.IsFinish())
					{
						SubForm pushForm = new SubForm(TYPE_SYUGYOU_RESULT);
						pushForm.value1_ = i;
						return Push(pushForm);
					}
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					Syugyou syugyou = (Syugyou)ary1_.ElementAt(select_);
					// A locked box asks to unlock after a medal check; an unlocked box without a
					// map group opens the setup.
					if (!syugyou.enable_)
					{
						if (apdat_.GetMedal() < syugyou.GetOpenCost())
						{
							SubForm pushForm = new SubForm(TYPE_TICKET_TARINAI);
							return Push(pushForm);
						}
						string message = StringUtil.Replace("チケットを<0>枚使って\n修行BOXを増やしますか？", JString.ValueOf(syugyou.GetOpenCost()));
						dialog_ = MakeDialog(message, BUTTONSTR_HAI_IIE);
						return Push(dialog_);
					}
					if (syugyou.mapgroup_ == null)
					{
						dialog_ = new SubForm(TYPE_SYUGYOU_CONFIRM);
						return Push(dialog_);
					}
				}
			}
			else if (type_ == 62)
			{
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					MapGroupData mapGroupData = (MapGroupData)ary1_.ElementAt(select_);
					result_ = mapGroupData.id_;
					return Pop();
				}
			}
			else if (type_ == TYPE_SYUGYOU_CONFIRM)
			{
				if (dialog_ != null)
				{
					if (dialog_.type_ == TYPE_SYUGYOU_RESIDENT_LIST)
					{
						if (dialog_.result_ != -1)
						{
							ary1_ = dialog_.ary2_;
						}
					}
					else if (dialog_.type_ == 62 && dialog_.result_ != -1)
					{
						value1_ = dialog_.result_;
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					// Button 100 picks the place; 200 picks residents and needs a place first; 300
					// pays and confirms.
					if (select_ == 100)
					{
						dialog_ = new SubForm(62);
						return Push(dialog_);
					}
					if (select_ == 200)
					{
						if (value1_ == -1)
						{
							dialog_ = new SubForm(62);
							return Push(dialog_);
						}
						dialog_ = new SubForm(TYPE_SYUGYOU_RESIDENT_LIST);
						dialog_.ary2_ = ary1_;
						dialog_.value4_ = value1_;
						return Push(dialog_);
					}
					if (select_ == 300)
					{
						// Cost is residents times the group's syugyouMoney_: 3 residents at 50
						// cost 150.
						int cost = ary1_.Size() * apdat_.mapgroupData_[value1_].syugyouMoney_;
						if (apdat_.GetMoney() < cost)
						{
							return Push(MakeDialog("お金が足りません。"));
						}
						apdat_.SubMoney(cost);
						result_ = 0;
						return Pop();
					}
				}
			}
			else if (type_ == TYPE_SYUGYOU_RESULT)
			{
				frame_ = (frame_ + 1) % int.MaxValue;
				apdat_.resCom_.seb[8].Frame();
				Syugyou syugyou = (Syugyou)apdat_.syugyouList_.ElementAt(value1_);
				// The result screen waits for OK on page 0, then from frame 20 steps ResultUpdate
				// each update.
				if (page_ == 0)
				{
					if (canvas_.CheckKeyPulse(KEY_OK))
					{
						page_ = 1;
						frame_ = 0;
					}
				}
				else if (frame_ >= 20)
				{
					syugyou.ResultUpdate();
					if (syugyou.IsResultFinish() && canvas_.CheckKeyPulse(KEY_OK))
					{
						// Once the result has finished and OK is pressed, rewards of types 5, 6
						// and 7 are granted as at a stage clear.
						for (int i = 0; i < syugyou.rewards_.Size(); i++)
						{
							Reward reward = syugyou.rewards_.ElementAt(i);
							if (reward.type_ == 5)
							{
								Takarabako takarabako = new Takarabako(apdat_.characters_[reward.value_], 7200L);
								apdat_.takarabako_.AddElement(takarabako);
							}
							if (reward.type_ == 6)
							{
								Takarabako takarabako = new Takarabako(apdat_.stageItemData_[reward.value_], 7200L);
								apdat_.takarabako_.AddElement(takarabako);
							}
							if (reward.type_ == 7)
							{
								apdat_.stageItemData_[reward.value_].AddStock(1);
							}
						}
						// Choice 0 resets the box; otherwise the same members are charged again
						// and the box restarts. The member list is copied before Reset, and the
						// copy is passed to Setup.
						if (select_ == 0)
						{
							syugyou.Reset();
							return Pop();
						}
						int cost = syugyou.residents_.Size() * syugyou.mapgroup_.syugyouMoney_;
						apdat_.SubMoney(cost);
						MapGroupData mapgroup = syugyou.mapgroup_;
						ary1_ = new Vector();
						for (int i = 0; i < syugyou.residents_.Size(); i++)
						{
							ary1_.AddElement(syugyou.residents_.ElementAt(i));
						}
						syugyou.Reset();
						syugyou.Setup(mapgroup, ary1_);
						return Pop();
					}
				}
			}
			else if (type_ == 68)
			{
				if (dialog_ != null)
				{
					if (dialog_.type_ == TYPE_HEYA_CONFIRM && dialog_.result_ != -1)
					{
						HeyaData heyaData = (HeyaData)ary1_.ElementAt(dialog_.result_);
						result_ = heyaData.id_;
						return Pop();
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					// Type 68 requires a room with the same size_ as heyaData_[value1_].
					HeyaData heyaData = apdat_.heyaData_[value1_];
					HeyaData selected = (HeyaData)ary1_.ElementAt(select_);
					if (heyaData.size_ != selected.size_)
					{
						string message = StringUtil.Replace("<0>マスの部屋を選んでください", JString.ValueOf(heyaData.size_));
						return Push(MakeDialog(message));
					}
					dialog_ = new SubForm(TYPE_HEYA_CONFIRM);
					dialog_.ary1_ = ary1_;
					dialog_.page_ = select_;
					return Push(dialog_);
				}
			}
			else if (type_ == TYPE_HEYA_LEVEL_UP)
			{
				// Page 1 of the room upgrade animates with blank soft labels and returns true, so
				// the shared checks are skipped.
				if (page_ == 1)
				{
					frame_ = (frame_ + 1) % int.MaxValue;
					apdat_.resCom_.seb[8].Frame();
					SetSoftLabel(AppData.softLabels_[0], AppData.softLabels_[0], null, null);
				}
				else
				{
					int leftLabel = configData_[type_][0];
					int rightLabel = configData_[type_][1];
					SetSoftLabel(AppData.softLabels_[leftLabel], AppData.softLabels_[rightLabel], null, null);
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					if (page_ == 0)
					{
						if (select_ == 1)
						{
							result_ = -1;
							return Pop();
						}
						// A room at levelMax_ just closes; otherwise the GetHeyaPrice research
						// points are paid and the animation starts.
						HeyaData heyaData = apdat_.heyaData_[value1_];
						if (heyaData.level_ >= heyaData.levelMax_)
						{
							return Pop();
						}
						if (apdat_.GetResearchPoint() < apdat_.gakkou_.GetHeyaPrice(heyaData.id_))
						{
							return Push(MakeDialog("ファイターメダル\nが足りません"));
						}
						apdat_.SubResearchPoint(apdat_.gakkou_.GetHeyaPrice(heyaData.id_));
						jingle_ = 7;
						page_ = 1;
						frame_ = 0;
						try
						{
							system.BririlinService.GetInstance().SaveAll();
						}
						catch (System.Exception ex)
						{
							if (Config.PRINT)
							{
								Log.Info(ex);
							}
						}
					}
					else
					{
						// OK on page 1 applies the level, capped at levelMax_ by ClampMax, and
						// returns to page 0.
						HeyaData heyaData = apdat_.heyaData_[value1_];
						heyaData.level_ = AppData.ClampMax(heyaData.level_ + 1, heyaData.levelMax_);
						page_ = 0;
					}
				}
				if (page_ == 1)
				{
					return true;
				}
			}
			else if (type_ == TYPE_HEYA_CONFIRM)
			{
				// The room confirm pages through ary1_ with wrapping, pays the price of the shown
				// room and returns its index.
				if (canvas_.CheckKeyPulse(KEY_LEFT))
				{
					page_ = (page_ - 1 + ary1_.Size()) % ary1_.Size();
				}
				if (canvas_.CheckKeyPulse(KEY_RIGHT))
				{
					page_ = (page_ + 1 + ary1_.Size()) % ary1_.Size();
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					if (select_ == 1)
					{
						result_ = -1;
						return Pop();
					}
					HeyaData heyaData = (HeyaData)ary1_.ElementAt(page_);
					if (apdat_.GetResearchPoint() < apdat_.gakkou_.GetHeyaPrice(heyaData.id_))
					{
						return Push(MakeDialog("ファイターメダル\nが足りません"));
					}
					apdat_.SubResearchPoint(apdat_.gakkou_.GetHeyaPrice(heyaData.id_));
					result_ = page_;
					try
					{
						system.BririlinService.GetInstance().SaveAll();
					}
					catch (System.Exception ex)
					{
						if (Config.PRINT)
						{
							Log.Info(ex);
						}
					}
					return Pop();
				}
			}
			else if (type_ == TYPE_HEYA_KAIHOU_CONFIRM)
			{
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					if (select_ == 1)
					{
						result_ = -1;
						return Pop();
					}
					// The unlock confirm only checks research points; it does not subtract them.
					HeyaData heyaData = apdat_.heyaData_[value1_];
					if (apdat_.GetResearchPoint() < apdat_.gakkou_.GetHeyaPrice(heyaData.id_))
					{
						return Push(MakeDialog("ファイターメダル\nが足りません"));
					}
					result_ = page_;
					return Pop();
				}
			}
			else if (type_ == TYPE_RECYCLE_SHOP_TOP)
			{
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					SubForm pushForm = new SubForm(TYPE_RECYCLE_SHOP);
					pushForm.value1_ = select_;
					return Push(pushForm);
				}
			}
			else if (type_ == TYPE_RECYCLE_SHOP)
			{
				// TYPE_RECYCLE_SHOP settles exchanges. A resident exchange removes the traded
				// humans and gives the item at select_.
				if (dialog_ != null)
				{
					if (dialog_.result_ != -1)
					{
						if (dialog_.type_ == TYPE_RESIDENT_RECYCLE_LIST)
						{
							for (int i = 0; i < dialog_.ary2_.Size(); i++)
							{
								Human traded = (Human)dialog_.ary2_.ElementAt(i);
								apdat_.RemoveHuman(traded);
							}
							StageItemData stageItemData = (StageItemData)ary1_.ElementAt(select_);
							stageItemData.AddStock(1);
							SubForm pushForm = new SubForm(49);
							pushForm.value1_ = stageItemData.id_;
							pushForm.value2_ = 1;
							Push(pushForm);
							try
							{
								system.BririlinService.GetInstance().SaveAll();
							}
							catch (System.Exception ex)
							{
								if (Config.PRINT)
								{
									Log.Info(ex);
								}
							}
						}
						else if (dialog_.type_ == TYPE_ITEM_RECYCLE_LIST && page_ == 0)
						{
							// An item exchange subtracts each count in the child's list1_; page 0
							// gives a character and page 1 an item.
							for (int i = 0; i < dialog_.ary1_.Size(); i++)
							{
								if (dialog_.list1_[i] > 0)
								{
									StageItemData stageItemData = (StageItemData)dialog_.ary1_.ElementAt(i);
									stageItemData.SubStock(dialog_.list1_[i]);
								}
							}
							Character character = (Character)ary1_.ElementAt(select_);
							Human newResident = apdat_.AddResident(character.id_);
							SubForm pushForm = new SubForm(TYPE_NEW_RESIDENT);
							pushForm.human_ = newResident;
							Push(pushForm);
							try
							{
								system.BririlinService.GetInstance().SaveAll();
							}
							catch (System.Exception ex)
							{
								if (Config.PRINT)
								{
									Log.Info(ex);
								}
							}
						}
						else if (dialog_.type_ == TYPE_ITEM_RECYCLE_LIST && page_ == 1)
						{
							for (int i = 0; i < dialog_.ary1_.Size(); i++)
							{
								if (dialog_.list1_[i] > 0)
								{
									StageItemData stageItemData = (StageItemData)dialog_.ary1_.ElementAt(i);
									stageItemData.SubStock(dialog_.list1_[i]);
								}
							}
							StageItemData selected = (StageItemData)ary1_.ElementAt(select_);
							selected.AddStock(1);
							SubForm pushForm = new SubForm(49);
							pushForm.value1_ = selected.id_;
							pushForm.value2_ = 1;
							Push(pushForm);
							try
							{
								system.BririlinService.GetInstance().SaveAll();
							}
							catch (System.Exception ex)
							{
								if (Config.PRINT)
								{
									Log.Info(ex);
								}
							}
						}
					}
					dialog_ = null;
				}
				if (canvas_.CheckKeyPulse(KEY_OK))
				{
					if (page_ == 0)
					{
						dialog_ = new SubForm(TYPE_ITEM_RECYCLE_LIST);
						dialog_.value1_ = value1_;
						dialog_.value2_ = 0;
						return Push(dialog_);
					}
					if (page_ == 1)
					{
						dialog_ = new SubForm(TYPE_ITEM_RECYCLE_LIST);
						dialog_.value1_ = value1_;
						dialog_.value2_ = 1;
						return Push(dialog_);
					}
					if (page_ == 2)
					{
						dialog_ = new SubForm(TYPE_RESIDENT_RECYCLE_LIST);
						dialog_.value1_ = 0;
						dialog_.value3_ = value1_;
						return Push(dialog_);
					}
				}
			}
			else if (type_ == TYPE_ITEM_RECYCLE_LIST)
			{
				if (dialog_ != null)
				{
					if (dialog_.result_ == 0)
					{
						result_ = 1;
						return Pop();
					}
					dialog_ = null;
				}
				// Counts stay between 0 and the item's stock; right adds only while the total is
				// below the term: with a term of 5 and a total of 5 it is ignored.
				if (canvas_.CheckKeyRepeat(KEY_LEFT))
				{
					StageItemData stageItemData = (StageItemData)ary1_.ElementAt(select_);
					list1_[select_] = main.AppData.Clamp(list1_[select_] - 1, 0, stageItemData.GetStock());
				}
				else if (canvas_.CheckKeyRepeat(KEY_RIGHT))
				{
					int total = 0;
					for (int i = 0; i < list1_.Length; i++)
					{
						total += list1_[i];
					}
					int remaining = main.AppData.RECYCLE_KOUKAN_TERM_VALUE[value1_] - total;
					if (remaining > 0)
					{
						StageItemData stageItemData = (StageItemData)ary1_.ElementAt(select_);
						list1_[select_] = main.AppData.Clamp(list1_[select_] + 1, 0, stageItemData.GetStock());
					}
				}
				if (canvas_.CheckKeyPulse(KEY_OK) && select2_ != 0)
				{
					dialog_ = MakeDialog("交換しますか？", BUTTONSTR_HAI_IIE);
					return Push(dialog_);
				}
			}
			else if (type_ == TYPE_SKIP_SETSUMEI && canvas_.CheckKeyPulse(KEY_OK))
			{
				result_ = 0;
				return Pop();
			}
			// Types that did not return earlier share these checks: soft label 3 closes this form
			// and 30 closes every sub form.
			if (apdat_.IsPushSoftLabel(3))
			{
				return Pop();
			}
			if (apdat_.IsPushSoftLabel(30))
			{
				PopAllSubForms();
				return true;
			}
			return true;
		}
	}
}
