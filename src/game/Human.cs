/*
 * Decides, once per think step, what a battle character does next and works out which map cells it
 * can attack a target from. Action keeps or replaces the target (`target_`), taking a lock-on
 * (`lock_`) first. It then asks UpdateAttackPoint for an attack cell and either starts the attack
 * at once or finds a route and queues movement commands. UpdateAttackPoint picks a cell builder
 * that matches the kind of `attackId`. Each builder returns entries of [cellX, cellY, offsetX,
 * offsetY], where the offset is relative to the target's cell. UpdateAttackPoint keeps the current
 * cell if it is free, or else hands over to DecideAttackPoint, and it stores the chosen offset in
 * `attackXi_`/`attackYi_`. Action later passes that offset back as an exclusion so that a
 * different cell gets chosen.
 */
using System;

// 拡張関数追加

using UnityEngine;

using java.util;
using JMath = java.lang.JMath;

using game;
using data;
using main;



namespace game
{
    //////////////////////////////////////////////
    // ◇キャラクター
    //////////////////////////////////////////////
    public partial class Human
    {
        /// <summary>
        /// One think step. It returns false in two cases: when no route exists to the chosen cell,
        /// and when both movement attempts fail. All other paths return true, including a jump in
        /// progress, no target, and the attack being in range.
        /// </summary>
        public bool Action()
        {
            // `trace_line_` is a progress marker raised as the step advances. Most returns set it
            // to -1. If the method stops partway, the last marker reached stays in place and shows
            // how far the step got.
            trace_line_ = 0;
            // The dash and on-human bits are cleared at the start of every think step, so they only
            // last for one decision.
            flag_ = kairo.unity.util.BitUtil.Off(flag_, FLAG_CHECK_ONHUMAN | FLAG_DASH);

            notMoveAttackCount_ = 0;
            // `moveCount_` goes up on every call, even when the jump check below ends the step at
            // once.
            moveCount_++;

            trace_line_ = 1000;

            // These values are read before any retargeting. `tg` keeps the target from before this
            // step, so a null `tg` further down means the target was picked during this step.
            Character chara = GetCharacter();
            bool is_stage_finished = apdat_.stageMap_.IsStageFinish(apdat_.stageMap_.stageIndex_);
            Human tg = target_;

            trace_line_ = 1010;

            // ジャンプ中はジャンプ終了まで全く何も行えない
            if (state_ == 0 && kairo.unity.util.BitUtil.Check(flag_, FLAG_JUMP))
            {
                // The jump lock applies only in state 0. The step returns true without touching
                // the target or any queued commands.
                trace_line_ = -1;
                return true;
            }

            trace_line_ = 1020;

            // Any fractional part of the position is dropped before cell lookups, so
            // GetCellLocation always sees whole coordinates.
            x_ = (int)x_;
            y_ = (int)y_;

            trace_line_ = 1030;

            // Characters whose `type_` is 4 never move or pathfind. They take GetAttackTarget's
            // pick as their target, refresh their attack motion, and wait to attack. If there is
            // no candidate, they only wait.
            if (chara.type_ == 4)
            {
                Human opp = GetAttackTarget();
                if (opp == null)
                {
                    ChangeState(STATE_WAIT_ATTACK);
                    trace_line_ = -1;
                    return true;
                }
                // This is true when the horizontal gap is 60 or more. For example, opp.x_ 200 and
                // x_ 130 give 70, so the result is true.
                bool vx_over = (JMath.Abs(opp.x_ - x_) >= 60);
                UpdateAttackMotion(false, false, vx_over, -1);

                SetTarget(opp);

                ChangeState(STATE_WAIT_ATTACK);
                trace_line_ = -1;
                return true;
            }

            trace_line_ = 1040;

            // ロックオンされている場合はそいつをターゲットにする
            // ←一度攻撃完了まではしたいよね
            if (lock_ != null)
            {
                // A lock-on replaces whatever target was chosen before, every step, for as long as
                // `lock_` is set.
                SetTarget(lock_);
            }
            // ターゲットが自分を狙っていなければもう一次判断をする
            else if (target_ != null && target_.target_ != null &&
                     target_.target_ != this &&
                     !IsAttackBallet(attackId_))
            {
                // Characters using projectile attacks keep their current target even when that
                // target is after someone else. Only the other attack kinds pick again.
                SetTarget(GetAttackTarget());
            }

            trace_line_ = 1050;

            // 標的がいなくなったら次を探す
            // （終了させたい時は外部からSetTarget(null)する）
            if (target_ == null)
            {
                trace_line_ = 1060;
                if (is_stage_finished == true)
                {
                    trace_line_ = 1070;
                    // Once the stage is finished, a character with no target goes to state 2
                    // rather than searching for a new one.
                    ChangeState(2);
                }
                else if (lock_ != null)
                {
                    trace_line_ = 1080;
                    // ↓意味あんの？
                    SetTarget(lock_);
                }
                else
                {
                    trace_line_ = 1090;
                    // If no attack candidate exists, the character goes to state 2 and the step
                    // ends at once.
                    Human attack_tg = GetAttackTarget();
                    if (attack_tg == null)
                    {
                        ChangeState(2);
                        trace_line_ = -1;
                        return true;
                    }

                    trace_line_ = 1110;
                    if (IsAttackBallet(attackId_))
                    {
                        attack_tg = GetAttackTarget();
                    }

                    // The new target is made to target this character back only when it has no
                    // target yet, and only when this character's x lies within 240 of the stage's
                    // left edge. For example, with a left edge of 0, an x_ of 100 qualifies and an
                    // x_ of 300 does not. A target locked on to some other character is left
                    // alone.
                    if (attack_tg.target_ == null &&
                        x_ >= apdat_.stageMap_.GetStageLeft() &&
                        x_ <= apdat_.stageMap_.GetStageLeft() + 240)
                    {
                        if (attack_tg.lock_ == null || attack_tg.lock_ == this)
                        {
                            attack_tg.SetTarget(this);
                        }
                    }

                    SetTarget(attack_tg);
                    trace_line_ = 1120;
                }
            }

            trace_line_ = 1130;

            if (target_ != null)
            {
                trace_line_ = 1140;
                // This uses the same 60-unit horizontal threshold as the type 4 branch. It decides
                // both the attack motion refresh and whether the move below is made as a dash.
                bool vx_over = (JMath.Abs(target_.x_ - x_) >= 60);

                // These set-up steps run only on the step where the target was first acquired.
                if (tg == null)
                {
                    // ターゲットの攻撃フラグをチェック
                    // 近接攻撃を始めるモドキ
                    if (vx_over &&
                        target_.target_ == this &&
                        !target_.IsDamageState() &&
                        !IsSkill())
                    {
                        UpdateAttackMotion(false, false, JMath.Abs(target_.x_ - x_) >= 60, -1);
                    }

                    // If the target is airborne (GetSky not 0) and not taking damage, the
                    // character's jump attack replaces `attackId_`. A value of -1 from
                    // GetJumpAttack means the character has none, and the current attack is kept.
                    if (target_.GetSky() != 0 && !target_.IsDamageState())
                    {
                        int jid = chara.GetJumpAttack();
                        if (jid != -1)
                        {
                            attackId_ = jid;
                        }
                    }

                }

                trace_line_ = 1150;

                // ゴーストじゃないか、再チェック
                for (int i = 0; i < apdat_.stageMap_.stageEnemies_.Size(); i++)
                {
                    trace_line_ = 1151;
                    Vector<Human> list = apdat_.stageMap_.stageEnemies_.ElementAt(i);
                    trace_line_ = 1152;
                    for (int j = 0; j < list.Size(); j++)
                    {
                        trace_line_ = 1153;
                        Human han = list.ElementAt(j);
                        trace_line_ = 1154;
                        if (han.id_ == target_.id_)
                        {
                            break;
                        }
                    }
                }

                trace_line_ = 1160;
                // `cell` is this character's own cell. `tgc` is the chosen attack cell as [cellX,
                // cellY, index into the candidate list]. `tgc2` is the centre of that cell in
                // position units, which MoveStart needs.
                int[] cell = apdat_.stageMap_.GetCellLocation(x_, y_);
                int[] tgc = UpdateAttackPoint(target_, attackId_);
                trace_line_ = 1161;
                int[] tgc2 = apdat_.stageMap_.GetCellCenter(tgc[0], tgc[1]);
                trace_line_ = 1162;

                trace_line_ = 1170;

                // 2015.04.29: 相手の弾と交差している時はチェックしない
                bool ebwait = IsEncircleBodyWaitState();
                if (ebwait && !IsSkill())
                {
                    // The motion refresh runs with the distance flag forced to true. It can clear
                    // `target_`, which is why the attack cell is recomputed only under the null
                    // guard.
                    UpdateAttackMotion(false, false, true, -1);

                    // UpdateAttackMotionすると条件によりターゲットnullになることがあるので補正
                    // これがないとNullReferenceExceptionが発生する場合がある
                    if (target_ != null)
                    {
                        tgc = UpdateAttackPoint(target_, attackId_);
                        tgc2 = apdat_.stageMap_.GetCellCenter(tgc[0], tgc[1]);
                    }
                }

                trace_line_ = 1180;

                // ターゲットに到達しているかどうか。
                if (CheckHitAttack(target_, attackId_) && !ebwait)
                {
                    ClearScript();
                    if (!IsAttackBallet(attackId_))
                    {
                        int[] tg_cell = apdat_.stageMap_.GetCellLocation(target_.x_, target_.y_);
                        trace_line_ = 1181;
                        if (tg_cell[0] != cell[0] ||
                            tg_cell[1] != cell[1])
                        {
                            target_.PrepareHit(this);
                        }
                        trace_line_ = 1182;
                    }

                    ChangeState(STATE_WAIT_ATTACK);
                    trace_line_ = -1;
                    return true;
                }


                //------------------------------------------
                // ここから移動系
                //------------------------------------------

                trace_line_ = 1190;

                // 回り込まれている待機中でかつ、まだチェックしていない場合
                if (ebwait && correctWait_ == 0)
                {
                    // The first time an encircle wait is seen, this starts a 100 correction wait
                    // and raises the on-human check bit. Because `correctWait_` is then nonzero,
                    // this runs only once per wait. The bit is cleared again at the start of the
                    // next think step.
                    SetCorrectWait(100);
                    flag_ = kairo.unity.util.BitUtil.On(flag_, FLAG_CHECK_ONHUMAN);
                }

                trace_line_ = 1200;

                // 隣まで来ていれば補正値位置にいけばよいというにする
                if (!CheckHitAttack(target_, attackId_) && cell[0] == tgc[0] && cell[1] == tgc[1])
                {
                    trace_line_ = 1201;
                    tgc = UpdateAttackPoint(target_, attackId_, attackXi_, attackYi_);
                    tgc2 = apdat_.stageMap_.GetCellCenter(tgc[0], tgc[1]);
                    trace_line_ = 1202;
                }

                trace_line_ = 1210;

                // 回り込まれている相手で自分がターゲットの場合は
                // 一度別の場所に移動する
                // See: ピッチ_ワイド.png
                if (ebwait && cell[0] == tgc[0] && cell[1] == tgc[1])
                {
                    trace_line_ = 1211;
                    tgc = UpdateAttackPoint(target_, attackId_, attackXi_, attackYi_);
                    tgc2 = apdat_.stageMap_.GetCellCenter(tgc[0], tgc[1]);
                    trace_line_ = 1212;
                    SetCorrectWait(100);

                    flag_ = kairo.unity.util.BitUtil.Off(flag_, FLAG_CHECK_ONHUMAN);
                }

                trace_line_ = 1220;

                // ルートを求める
                int[][][] chmap = apdat_.stageMap_.GetRouteMapDFS(tgc[0], tgc[1], false);
                trace_line_ = 1221;
                // If this character's own cell is outside the map data, it gives up and goes to
                // state 2 instead of indexing the route map.
                if (apdat_.stageMap_.CheckDataRange(cell[0], cell[1]) == false)
                {
                    ChangeState(2);
                    return true;
                }
                if (chmap[cell[1]][cell[0]][0] == int.MaxValue)
                {
                    trace_line_ = 1222;
                    kairo.unity.util.Log.Info("@@ 道ないぞー " + GetName() + " " + cell[0] + " " + cell[1] + " " + tgc[0] + " " + tgc[1], null);
                    trace_line_ = 1223;
                    StageMap.PrintRouteNode(chmap);
                    ClearScript();
                    // The mutual targeting is released on both sides, so the next steps of both
                    // characters search again.
                    if (target_ != null && target_.target_ == this)
                    {
                        target_.SetTarget(null);
                    }
                    SetTarget(null);
                    trace_line_ = -1;
                    return false;
                }
                else
                {
                    trace_line_ = 1230;
                    // Old commands are cleared before the new move is queued, so only this step's
                    // plan is left in the script.
                    ClearScript();
                    //****************************************************
                    // 目標地点まで移動指示
                    //****************************************************
                    bool ballet = false;
                    // FLAG_DASH is set around the move when the target is far, when an
                    // encircle wait is active, or when a projectile attacker's target is in
                    // STATE_ATTACK. The flag applies only to the commands queued between On and Off.
                    if ((IsAttackBallet(attackId_) &&
                         target_.state_ == STATE_ATTACK) ||
                        (vx_over || ebwait))
                    {
                        ballet = true;
                    }

                    bool mvresult = false;

                    trace_line_ = 1240;

                    // 同じ場所にいたら移動をキャンセルしたかったが、
                    // アルゴリズム的に難しいので封印---(＞＜)
                    if (tgc[0] != cell[0] || tgc[1] != cell[1])
                    {
                        trace_line_ = 1241;
                        if (ballet)
                        {
                            AddCommandFlagOn(FLAG_DASH);
                        }

                        // The last argument is true while a correction wait is running or a skill
                        // is active. The second attempt below always passes true.
                        mvresult = MoveStart(tgc2[0], tgc2[1], 0, false, 0,
                                        correctWait_ != 0 || IsSkill() //最後にいたMove関数がダメならbigにして再チャレンジ
                        );
                        if (ballet)
                        {
                            AddCommandFlagOff(FLAG_DASH);
                        }
                        trace_line_ = 1242;
                    }

                    trace_line_ = 1250;

                    // The first move failed or was skipped. The motion, attack point and unique id
                    // are refreshed, and a second cell is chosen that excludes the offset just
                    // tried.
                    if (!mvresult)
                    {
                        trace_line_ = 1260;

                        // 回り込まれている待機中で、モーションチェック地点かつ
                        // ターゲットがいない場合はターゲットは諦める
                        UpdateAttackMotion(false, false, true, -1);
                        // The returned cell is discarded here. The call is made for its update of
                        // the stored attack offset, which the re-pick below reads as its
                        // exclusion.
                        if (target_ != null) { UpdateAttackPoint(target_, attackId_); }

                        UpdateAttackUniqueId();

                        ClearScript();

                        trace_line_ = 1270;

                        //****************************************************
                        // 攻撃できるよう移動指示-2
                        //****************************************************
                        tgc = UpdateAttackPoint(target_, attackId_, attackXi_, attackYi_);
                        tgc2 = apdat_.stageMap_.GetCellCenter(tgc[0], tgc[1]);

                        trace_line_ = 1280;

                        if (tgc[0] != cell[0] || tgc[1] != cell[1])
                        {
                            if (ballet)
                            {
                                AddCommandFlagOn(FLAG_DASH);
                            }
                            mvresult = MoveStart(tgc2[0], tgc2[1], 0, false, 0, true);
                            if (ballet)
                            {
                                AddCommandFlagOff(FLAG_DASH);
                            }
                        }

                        trace_line_ = 1290;

                        // Both attempts failed. The target is dropped, a 100 correction wait
                        // starts, and the character waits 20 before the next search. Under an
                        // encircle wait it first dashes to an escape cell if one exists.
                        if (!mvresult)
                        {
                            trace_line_ = 1300;

                            // かわらん・・・
                            // 回り込まれている待機中で、モーションチェック地点かつ
                            // ターゲットがいない場合はターゲットは諦める
                            UpdateAttackMotion(false, false, true, -1);

                            ClearScript();

                            // 次回にまた検索
                            SetTarget(null);
                            SetCorrectWait(100);

                            trace_line_ = 1310;

                            if (ebwait)
                            {
                                trace_line_ = 1320;

                                // ターゲットの攻撃トライ情報を消す
                                UpdateAttackMotion(false, false, vx_over, attackId_);

                                // GetEscapeCell returns null when there is no escape cell. In that
                                // case the character waits in place.
                                int[] tcell = GetEscapeCell();
                                if (tcell != null)
                                {
                                    trace_line_ = 1330;
                                    tgc2 = apdat_.stageMap_.GetCellCenter(tcell[0], tcell[1]);
                                    // The state is set to 0 before the dash is queued. The
                                    // wait-attack state and the 20 wait are queued after the move,
                                    // so they take effect once it is done.
                                    ChangeState(0);
                                    AddCommandFlagOn(FLAG_DASH);
                                    trace_line_ = 1340;
                                    mvresult = MoveStart(tgc2[0], tgc2[1], 0, false, 0, true);
                                    trace_line_ = 1350;
                                    AddCommandFlagOff(FLAG_DASH);
                                    AddCommandState(STATE_WAIT_ATTACK);
                                    AddCommandWait(20, false);
                                    trace_line_ = 1360;
                                }
                                else
                                {
                                    trace_line_ = 1370;
                                    ChangeState(STATE_WAIT_ATTACK);
                                    AddCommandWait(20, false);
                                    trace_line_ = 1380;
                                }
                            }
                            else
                            {
                                trace_line_ = 1390;
                                ChangeState(STATE_WAIT_ATTACK);
                                AddCommandWait(20, false);
                                trace_line_ = 1400;
                            }
                            trace_line_ = -1;
                            return false;
                        }
                    }

                    trace_line_ = 1410;
                    // On success the queue ends with the wait-attack state and the hit
                    // preparation, in that order, after the move commands. The character then
                    // enters state 0.
                    AddCommandState(STATE_WAIT_ATTACK);
                    AddCommandPrepareHit();
                    ChangeState(0);
                    trace_line_ = 1420;
                }
            }
            else
            {
                trace_line_ = 1430;
                // With no target at all, the character rests in state 2 once the stage is
                // finished, or in state 0 otherwise.
                if(is_stage_finished)
                {
                    ChangeState(2);
                }
                else
                {
                    ChangeState(0);
                }
                trace_line_ = 1440;
            }

            trace_line_ = -1;
            return true;
        }

        // 移動系の攻撃情報があるかどうかの判断
        public bool ExistHitMovingInfo(int movingAttackId)
        {
            int ai = GetAttackSeb(movingAttackId);
            ai += dir_ == 1 ? 0 : 1;

            kairo.unity.ui.Seb seb;
            seb = apdat_.resBody_.seb[ai];

            int max_frame = seb.GetMaxFrame();
            bool exist_moving = false;
            // Every frame's sprite slot 5 is scanned, and the scan stops at the first frame whose
            // second value is -4. If there are no frames, the result is false.
            for (int mf = 0; mf < max_frame; mf++)
            {
                int[] info = seb.GetSprite(mf, 5);
                exist_moving = (info[1] == -4);
                if (exist_moving) { break; }
            }
            return exist_moving;
        }


        // あるハメンバーに対しての攻撃可能場所を取得
        public Vector<int[]> GetAttackPoints(Human target)
        {
            Vector<int[]> points = new Vector<int[]>();
            if (target == null) { return points; }

            int[] center = apdat_.stageMap_.GetCellLocation(target.x_, target.y_);
            Character cha = GetCharacter();
            Character tg_cha = target.GetCharacter();
            int[][] atk_loc = AppData.ATK_LOCATION[tg_cha.bodySize_];

            if (cha.bodySize_ > tg_cha.bodySize_)
            {
                atk_loc = AppData.ATK_LOCATION[cha.bodySize_];
            }

            int[][] target_body = AppData.BODY_CELL_LOCATION[tg_cha.bodySize_];

            for (int i1 = 0; i1 < atk_loc.Length; i1++)
            {
                int xi = center[0] + atk_loc[i1][0];
                int yi = center[1] + atk_loc[i1][1];
                int xxi = atk_loc[i1][0];
                int yyi = atk_loc[i1][1];
                if (!apdat_.stageMap_.CheckLot(xi, yi)) { continue; }
                bool add = true;


                for (int b = 0; b < target_body.Length; b++)
                {
                    int ix = center[0] + target_body[b][0];
                    int iy = center[1] + target_body[b][1];
                    if (xi == ix && yi == iy)
                    {
                        add = false;
                        break;
                    }
                }

                if (!add) { continue; }
                points.AddElement(new int[] { xi, yi, xxi, yyi });
            }




            // X方向幅アイテム(022)のチェック
            int core_fixed_shot_unique_size = GetStageItemValue(22);
            // The value of stage item 22 widens each ring cell sideways by that many cells. For
            // example, with a value of 1, a point at (5,3) with offset (1,0) adds (4,3) with
            // offset (0,0) and (6,3) with offset (2,0), as long as each is on the map and not
            // already listed.
            if (core_fixed_shot_unique_size > 0)
            {
                // The size is captured before widening starts, so the cells added here are not
                // widened again.
                int sz = points.Size();
                for (int i = 0; i < sz; i++)
                {
                    int[] val = points.ElementAt(i);
                    for (int j = 0; j < core_fixed_shot_unique_size; j++)
                    {
                        int xi = val[0] - (j + 1);
                        int yi = val[1];
                        if (apdat_.stageMap_.CheckLot(xi, yi))
                        {
                            bool add = true;
                            for (int k = 0; k < points.Size(); k++)
                            {
                                int[] vv = points.ElementAt(k);
                                if (xi == vv[0] && yi == vv[1])
                                {
                                    add = false;
                                    break;
                                }
                            }
                            if (add) { points.AddElement(new int[] { xi, yi, val[2] - (j + 1), val[3] }); }
                        }
                        xi = val[0] + (j + 1);
                        yi = val[1];
                        if (apdat_.stageMap_.CheckLot(xi, yi))
                        {
                            bool add = true;
                            for (int k = 0; k < points.Size(); k++)
                            {
                                int[] vv = points.ElementAt(k);
                                if (xi == vv[0] && yi == vv[1])
                                {
                                    add = false;
                                    break;
                                }
                            }
                            if (add) { points.AddElement(new int[] { xi, yi, val[2] + (j + 1), val[3] }); }
                        }
                    }
                }
            }


            return points;
        }


        /// <summary>
        /// The `wide_length` flag swaps the target's ring for the very-large ring. Ring cells are
        /// kept whenever they are on the map. Unlike GetAttackPoints, body cells are not excluded
        /// at this stage.
        /// </summary>
        public Vector<int[]> GetSpecialAttackPoints(Human target, int range, bool wide_length)
        {
            Vector<int[]> points = new Vector<int[]>();

            if (target == null) { return points; }

            int[] center = apdat_.stageMap_.GetCellLocation(target.x_, target.y_);
            Character tg_cha = target.GetCharacter();
            int[][] atk_loc = null;
            if (wide_length == false)
            {
                atk_loc = AppData.ATK_LOCATION[tg_cha.bodySize_];
            }
            else
            {
                atk_loc = AppData.ATK_LOCATION[Character.BODY_SIZE_VERY_LARGE];
            }
            for (int i1 = 0; i1 < atk_loc.Length; i1++)
            {
                int xi = center[0] + atk_loc[i1][0];
                int yi = center[1] + atk_loc[i1][1];
                int xxi = atk_loc[i1][0];
                int yyi = atk_loc[i1][1];
                if (!apdat_.stageMap_.CheckLot(xi, yi)) { continue; }
                points.AddElement(new int[] { xi, yi, xxi, yyi });
            }


            // A `range` of 1 or less adds nothing beyond the ring. A `range` of 3 runs two passes,
            // reaching two cells beyond it on each side. Cells added sideways keep the row offset
            // and shift the column offset by one, and they skip the target's body cells and
            // duplicates.
            for (int i2 = 0; i2 < range - 1; i2++)
            {
                // Only the cells there before this pass are widened, so each pass reaches one
                // cell further.
                for (int j2 = 0, n2 = points.Size(); j2 < n2; j2++)
                {
                    int[] pos = points.ElementAt(j2);
                    int xi = pos[0];
                    int yi = pos[1];
                    int sf = pos[3];
                    int abs = pos[2] + 1;

                    xi = pos[0] + 1;
                    if (!target.CheckBodyCells(xi, yi) &&
                        apdat_.stageMap_.CheckLot(xi, yi))
                    {
                        bool add = true;
                        for (int a = 0; a < points.Size(); a++)
                        {
                            int[] ch = points.ElementAt(a);
                            if (ch[0] == xi && ch[1] == yi)
                            {
                                add = false;
                                break;
                            }
                        }
                        if (add) { points.AddElement(new int[] { xi, yi, abs, sf }); }
                    }

                    abs = pos[2] - 1;
                    xi = pos[0] - 1;
                    if (!target.CheckBodyCells(xi, yi) &&
                        apdat_.stageMap_.CheckLot(xi, yi))
                    {
                        bool add = true;
                        for (int a = 0; a < points.Size(); a++)
                        {
                            int[] ch = points.ElementAt(a);
                            if (ch[0] == xi && ch[1] == yi)
                            {
                                add = false;
                                break;
                            }
                        }
                        if (add) { points.AddElement(new int[] { xi, yi, abs, sf }); }
                    }
                }
            }

            return points;
        }

        // 引数のcellを占領しているか
        public bool CheckBodyCells(int xi, int yi)
        {
            Character cha = GetCharacter();
            int[][] body_loc = AppData.BODY_CELL_LOCATION[cha.bodySize_];

            int[] center = apdat_.stageMap_.GetCellLocation(x_, y_);
            for (int i = 0; i < body_loc.Length; i++)
            {
                int xx = center[0] + body_loc[i][0];
                int yy = center[1] + body_loc[i][1];
                if (xi == xx && yi == yy)
                {
                    return true;
                }
            }

            return false;
        }


        // ジャンプ情報をもとに攻撃可能場
        public Vector<int[]> GetJumpAttackPoints(Human target)
        {
            int jump_distance = GetJumpDistance();
            // `mis` is the jump distance counted in 30-unit steps, passed through AppData.ClampMin
            // with 2. It sets how many cells the list reaches outward from each ring cell.
            int mis = AppData.ClampMin(jump_distance / 30, 2);
            Vector<int[]> points = new Vector<int[]>();
            if (target == null) { return points; }

            int[] center = apdat_.stageMap_.GetCellLocation(target.x_, target.y_);
            // The small-body ring is used for every target, whatever the sizes involved.
            int[][] atk_loc = AppData.ATK_LOCATION[Character.BODY_SIZE_SMALL];
            for (int j = 0; j < atk_loc.Length; j++)
            {
                int xi = center[0] + atk_loc[j][0];
                int yi = center[1] + atk_loc[j][1];
                if (!apdat_.stageMap_.CheckLot(xi, yi)) { continue; }
                points.AddElement(new int[] { xi, yi, atk_loc[j][0], atk_loc[j][1] });
                if (mis == 1) { continue; }
                // Each ring cell is pushed outward along the signs of its own offset. For example,
                // offset (1,-1) with `mis` 3 adds offsets (2,-2) and (3,-3). An offset of 0 on one
                // axis stays 0, so the extension runs in a straight line.
                for (int i = 0; i < mis - 1; i++)
                {
                    int ix = 0;
                    int iy = 0;

                    if (atk_loc[j][0] > 0) { ix = 1; }
                    if (atk_loc[j][0] < 0) { ix = -1; }
                    if (atk_loc[j][1] > 0) { iy = 1; }
                    if (atk_loc[j][1] < 0) { iy = -1; }

                    // Step i reaches i + 1 cells beyond the ring cell; a blocked cell is only skipped.
                    ix *= i + 1;
                    iy *= i + 1;
                    if (!apdat_.stageMap_.CheckLot(xi + ix, yi + iy)) { continue; }
                    points.AddElement(new int[] { xi + ix, yi + iy, atk_loc[j][0] + ix, atk_loc[j][1] + iy });
                }
            }

            return points;
        }


        // 技情報をもとに攻撃座標取得
        public Vector<int[]> GetMovingAttackPoints(Human target, int attackId)
        {
            // The moving distance is counted in 30-unit steps and passed through AppData.ClampMin
            // with 1. Stage item 22 then adds to that count.
            int moving_distance = (int)(GetMovingDistance(attackId));
            int mis = AppData.ClampMin(moving_distance / 30, 1);

            // アルティメット進化Ｌｖ５(x方向の攻撃が延びる）
            int core_fixed_shot_unique_size = GetStageItemValue(22);
            if (core_fixed_shot_unique_size > 0)
            {
                mis += core_fixed_shot_unique_size;
            }

            Vector<int[]> points = new Vector<int[]>();
            if (target == null) { return points; }

            int[] center = apdat_.stageMap_.GetCellLocation(target.x_, target.y_);
            Character cha = GetCharacter();
            Character tg_cha = target.GetCharacter();
            int[][] atk_loc = AppData.ATK_LOCATION[tg_cha.bodySize_];

            if (cha.bodySize_ > tg_cha.bodySize_)
            {
                atk_loc = AppData.ATK_LOCATION[cha.bodySize_];
            }

            for (int j0 = 0; j0 < atk_loc.Length; j0++)
            {
                int xi = center[0] + atk_loc[j0][0];
                int yi = center[1] + atk_loc[j0][1];
                if (!apdat_.stageMap_.CheckLot(xi, yi)) { continue; }

                bool add = true;

                int[][] target_body = AppData.BODY_CELL_LOCATION[tg_cha.bodySize_];
                for (int b = 0; b < target_body.Length; b++)
                {
                    int ix = center[0] + target_body[b][0];
                    int iy = center[1] + target_body[b][1];
                    if (xi == ix && yi == iy)
                    {
                        add = false;
                        break;
                    }
                }
                if (!add) { continue; }


                points.AddElement(new int[] { xi, yi, atk_loc[j0][0], atk_loc[j0][1] });
                if (mis == 1) { continue; }
                // Extensions here are horizontal only, since `iy` stays 0. `add_2` is true when
                // the cell is already listed, so only new on-map cells are added. For example,
                // `mis` 2 and a ring cell at x 7 add x 8 and x 6 on the same row.
                for (int i = 0; i < mis - 1; i++)
                {
                    int ix = 0;
                    int iy = 0;
                    bool add_2 = true;
                    ix = i + 1;
                    add_2 = false;
                    for (int a = 0; a < points.Size(); a++)
                    {
                        int[] ch = points.ElementAt(a);
                        if (ch[0] == xi + ix && ch[1] == yi + iy) { add_2 = true; }
                    }

                    if (!add_2 && apdat_.stageMap_.CheckLot(xi + ix, yi + iy))
                    {
                        points.AddElement(new int[] { xi + ix, yi + iy, atk_loc[j0][0] + ix, atk_loc[j0][1] + iy });
                    }


                    ix = -(i + 1);
                    add_2 = false;
                    for (int a = 0; a < points.Size(); a++)
                    {
                        int[] ch = points.ElementAt(a);
                        if (ch[0] == xi + ix && ch[1] == yi + iy) { add_2 = true; }
                    }

                    if (!add_2 && apdat_.stageMap_.CheckLot(xi + ix, yi + iy))
                    {
                        points.AddElement(new int[] { xi + ix, yi + iy, atk_loc[j0][0] + ix, atk_loc[j0][1] + iy });
                    }
                }
            }

            return points;
        }


        // 技情報をもとに攻撃座標取得
        public Vector<int[]> GetBalletAttackPoints(Human target, int attackId)
        {
            // Linear
            AttackMotionData data0 = apdat_.attackMotionData_[attackId];
            // This works out to `balletCellNum_` itself, before the clamp to at least 1.
            int bmd = 30 * data0.balletCellNum_;
            int mis = AppData.ClampMin(bmd / 30, 1);

            Vector<int[]> points = new Vector<int[]>();
            if (target == null) { return points; }

            int[] center = apdat_.stageMap_.GetCellLocation(target.x_, target.y_);
            Character cha = GetCharacter();
            Character tg_cha = target.GetCharacter();

            // Straight shots use the body cells of the larger body size rather than an attack
            // ring. Only cells on the centre row (row offset 0) are used below.
            int[][] atk_loc = AppData.BODY_CELL_LOCATION[tg_cha.bodySize_];


            if (cha.bodySize_ > tg_cha.bodySize_)
            {
                atk_loc = AppData.BODY_CELL_LOCATION[cha.bodySize_];
            }

            for (int j0 = 0; j0 < atk_loc.Length; j0++)
            {
                if (atk_loc[j0][1] != 0) { continue; }

                int xi = center[0] + atk_loc[j0][0];
                int yi = center[1] + atk_loc[j0][1];

                // The base cell is skipped when IsEncircle reports it. The sideways extensions
                // below are not checked for this.
                if (apdat_.stageMap_.CheckLot(xi, yi) && !IsEncircle(xi, yi))
                {
                    points.AddElement(new int[] { xi, yi, atk_loc[j0][0], atk_loc[j0][1] });
                }

                if (mis == 1) { continue; }

                // This loop runs `mis` times, not `mis` - 1. For example, `balletCellNum_` 3 with
                // a body-row cell at x 5 adds x 6, 7, 8 and x 4, 3, 2, each only if it is on the
                // map.
                for (int i = 0; i < mis; i++)
                {
                    //  手前（x=0)優先
                    if (apdat_.stageMap_.CheckLot(xi + (i + 1), yi))
                    {
                        points.AddElement(new int[] { xi + (i + 1), yi, atk_loc[j0][0] + (i + 1), atk_loc[j0][1] });
                    }

                    if (apdat_.stageMap_.CheckLot(xi - (i + 1), yi))
                    {
                        points.AddElement(new int[] { xi - (i + 1), yi, atk_loc[j0][0] - (i + 1), atk_loc[j0][1] });
                    }
                }
            }


            // If the IsEncircle filter left nothing, the same list is built again without it, so a
            // target on the map still gets a candidate whenever any of those cells exist.
            if (points.Size() == 0)
            {
                for (int j0 = 0; j0 < atk_loc.Length; j0++)
                {
                    if (atk_loc[j0][1] != 0) { continue; }

                    int xi = center[0] + atk_loc[j0][0];
                    int yi = center[1] + atk_loc[j0][1];

                    if (apdat_.stageMap_.CheckLot(xi, yi))
                    {
                        points.AddElement(new int[] { xi, yi, atk_loc[j0][0], atk_loc[j0][1] });
                    }

                    if (mis == 1) { continue; }

                    for (int i = 0; i < mis; i++)
                    {
                        //  手前（x=0)優先
                        if (apdat_.stageMap_.CheckLot(xi + (i + 1), yi))
                        {
                            points.AddElement(new int[] { xi + (i + 1), yi, atk_loc[j0][0] + (i + 1), atk_loc[j0][1] });
                        }

                        if (apdat_.stageMap_.CheckLot(xi - (i + 1), yi))
                        {
                            points.AddElement(new int[] { xi - (i + 1), yi, atk_loc[j0][0] - (i + 1), atk_loc[j0][1] });
                        }
                    }
                }
            }

            return points;
        }

        public Vector<int[]> GetBalletYamanariAttackPoints(Human target, int attackId)
        {
            Vector<int[]> points = new Vector<int[]>();
            if (target == null) { return points; }

            int[] center = apdat_.stageMap_.GetCellLocation(target.x_, target.y_);

            // The offsets come from the `attackId_` field and the current facing `dir_`, not from
            // the `attackId` parameter. Only cells on the map are kept.
            int[][] atk_loc = GetHitBalletYamanariAttackCells(dir_, attackId_, this);

            for (int j0 = 0; j0 < atk_loc.Length; j0++)
            {
                int xi = center[0] + atk_loc[j0][0];
                int yi = center[1] + atk_loc[j0][1];

                // ステージ外かチェック
                if (!apdat_.stageMap_.CheckLot(xi, yi)) { continue; }
                points.AddElement(new int[] { xi, yi, atk_loc[j0][0], atk_loc[j0][1] });
            }

            return points;
        }

        // 直線系(NONE）の当るべきところ
        public Vector<int[]> GetBalletNoneAttackPoints(Human target, int attackId)
        {
            Vector<int[]> points = new Vector<int[]>();
            if (target == null) { return points; }

            int[] center = apdat_.stageMap_.GetCellLocation(target.x_, target.y_);

            // The same layout as the arcing variant is used, but with direction -1 and the
            // `attackId_` field.
            int[][] atk_loc = GetHitBalletNoneAttackCells(-1, attackId_, this);

            for (int j0 = 0; j0 < atk_loc.Length; j0++)
            {
                int xi = center[0] + atk_loc[j0][0];
                int yi = center[1] + atk_loc[j0][1];

                // ステージ外かチェック
                if (!apdat_.stageMap_.CheckLot(xi, yi)) { continue; }
                points.AddElement(new int[] { xi, yi, atk_loc[j0][0], atk_loc[j0][1] });
            }

            return points;
        }

        public int[] UpdateAttackPoint(Human target, int attackId)
        {
            // Excluding int.MaxValue in both coordinates means no candidate offset is excluded.
            return UpdateAttackPoint(target, attackId, int.MaxValue, int.MaxValue);
        }

        /// <summary>
        /// The order of the checks matters. Jump attacks are tested first, then moving attacks,
        /// then each projectile kind, and anything else falls back to melee cells. The result is
        /// [cellX, cellY, index into the candidates]. Every return that this method makes itself
        /// also stores the chosen offset in `attackXi_`/`attackYi_`.
        /// </summary>
        public int[] UpdateAttackPoint(Human target, int attackId, int excludeXi, int excludeYi)
        {
            int[] cell = apdat_.stageMap_.GetCellLocation(x_, y_);
            Vector<int[]> points = null;

            if (IsAttackJump(attackId))
            {
                points = GetJumpAttackPoints(target);
            }
            else if (IsAttackMoving(attackId))
            {
                points = GetMovingAttackPoints(target, attackId);
            }
            else if (IsAttackBallet(attackId) && IsAttackBalletStraight(attackId))
            {
                points = GetBalletAttackPoints(target, attackId);
            }
            else if (IsAttackBallet(attackId) && IsAttackBalletYamanari(attackId))
            {
                points = GetBalletYamanariAttackPoints(target, attackId);
            }
            else if (IsAttackBallet(attackId) && IsAttackBalletNone(attackId))
            {
                points = GetBalletNoneAttackPoints(target, attackId);
            }
            else
            {
                points = GetAttackPoints(target);
            }


            // 今自分がいる場所があるならそこをリターン
            for (int i = 0; i < points.Size(); i++)
            {
                int[] val = points.ElementAt(i);
                // A candidate whose offset equals the excluded pair is never chosen, in this loop
                // or in the next one.
                if (val[2] == excludeXi && val[3] == excludeYi) { continue; }

                if (cell[0] == val[0] && cell[1] == val[1])
                {
                    // The current cell is kept only if no other living human on either side stands
                    // on it or covers it with a body cell. Humans whose cell is off the map are
                    // ignored, as are body cells that fall off the map.
                    bool body_check = false;
                    //  占領チェック
                    for (int j = 0; j < apdat_.battleHumans_.Size(); j++)
                    {
                        Human han = apdat_.battleHumans_.ElementAt(j);
                        if (han == this) { continue; }
                        if (han.GetHp() <= 0) { continue; }
                        int[] ce = apdat_.stageMap_.GetCellLocation(han.x_, han.y_);

                        if (!apdat_.stageMap_.CheckLot(ce[0], ce[1])) { continue; }

                        if (ce[0] == val[0] && ce[1] == val[1])
                        {
                            body_check = true;
                            break;
                        }

                        Character cha = han.GetCharacter();
                        int[][] target_body = AppData.BODY_CELL_LOCATION[cha.bodySize_];
                        for (int b = 0; b < target_body.Length; b++)
                        {
                            int ix = ce[0] + target_body[b][0];
                            int iy = ce[1] + target_body[b][1];

                            if (!apdat_.stageMap_.CheckLot(ix, iy)) { continue; }

                            if (ix == val[0] && iy == val[1])
                            {
                                body_check = true;
                                break;
                            }
                        }
                    }
                    if (!body_check)
                    {
                        int[] point = new int[3];
                        point[0] = val[0]; point[1] = val[1]; point[2] = i;
                        attackXi_ = val[2];
                        attackYi_ = val[3];
                        return point;
                    }
                }
            }


            // 自分以外で使っている場所がないかチェック
            for (int i = 0; i < points.Size(); i++)
            {
                int[] val = points.ElementAt(i);
                if (val[2] == excludeXi && val[3] == excludeYi) { continue; }

                // This is a tie-break between same-side allies standing on the same candidate with
                // the same offset. The one with the lower `id_` keeps the cell, and this character
                // only wins when it stands there itself.
                for (int j = 0; j < apdat_.battleHumans_.Size(); j++)
                {
                    Human han = apdat_.battleHumans_.ElementAt(j);
                    if (han == this) { continue; }

                    if (han.type_ != type_) { continue; }
                    if (han.GetHp() <= 0) { continue; }
                    int[] ce = apdat_.stageMap_.GetCellLocation(han.x_, han.y_);
                    if (ce[0] == val[0] && ce[1] == val[1] &&
                        val[2] == han.attackXi_ && val[3] == han.attackYi_ &&
                        cell[0] == val[0] && cell[1] == val[1] &&
                        id_ < han.id_)
                    {
                        int[] point = new int[3];
                        point[0] = val[0]; point[1] = val[1]; point[2] = i;
                        attackXi_ = val[2];
                        attackYi_ = val[3];
                        return point;
                    }

                }
            }


            // When neither the current cell nor the tie-break applies, choosing the cell is left
            // to DecideAttackPoint, which receives the same exclusion.
            return DecideAttackPoint
                    (target, attackId, true, excludeXi, excludeYi);
        }
    }
}
