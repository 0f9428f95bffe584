using java.util;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using surface = kairo.unity.surface;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// Each screen is drawn from scratch on every call, and its touch regions are registered
        /// again each time. Two branches return at once when this form is not the top form, so
        /// their banner and touch are left out while another form covers it.
        /// </summary>
        private void DrawScreen(kairo.unity.ui.Graphics g)
        {
            // Fighter enhancement: the base fighter (human_) sits in the left panel with its seven
            // stats, and the material fighters whose ids are in list1_ fill a two-column grid on
            // the right. The experience the materials give and their total price are summed each
            // frame.
            if (this.type_ == TYPE_RESIDENT_GOUSEI)
            {
                // Centres a 240-pixel-high block in the area above the 46-pixel bottom strip. For
                // example, with a VIEW_H of 320, top = (320 - 46 - 240) / 2 = 17.
                int top = (VIEW_H - 46 - 240) / 2;
                // page_ indexes eventIds_, and the id found there selects the event resource
                // bundle in resEvents_ whose sprites frame this screen, so page_ has to be a valid
                // index into eventIds_.
                int eventId = this.eventIds_[this.page_];
                this.resEvents_[eventId].seb[11].DrawFrame(g, (float)(VIEW_W / 2), (float)top, this.resEvents_[eventId].img, 0, -1);
                string title = "ファイターの強化";
                apdat_.DrawTitleBar02(g, VIEW_W / 2, top + 4, title);
                int boxW = VIEW_W - 4;
                int boxH = 180;
                int boxX = 2;
                int boxY = top + 46;
                int alpha = 204;
                // Mode 1 blends with weights alpha and 255 - alpha, so 204 paints the box at about
                // 80 percent strength. The mode is put back to (0, 255, 0) straight after the box;
                // without that every later sprite would be blended too.
                g.SetRenderMode(1, alpha, 255 - alpha);
                // DrawBox hands back the drawn rectangle as {x, y, width, height}. outer is kept
                // because the info column further down takes its width and right edge from it.
                int[] outer = apdat_.DrawBox(g, boxX, boxY, boxW, boxH, Graphics.GetColorOfRGB(204, 244, 255));
                g.SetRenderMode(0, 255, 0);
                // Frames 0 and 1 of the same sprite sit on the lower edge of the big box, one at
                // its left end and one near its right end.
                this.resEvents_[eventId].seb[20].DrawFrame(g, (float)boxX, (float)(boxY + boxH), this.resEvents_[eventId].img, 0, -1);
                this.resEvents_[eventId].seb[20].DrawFrame(g, (float)(boxX + boxW - 71 + 58), (float)(boxY + boxH), this.resEvents_[eventId].img, 1, -1);
                alpha = 165;
                g.SetRenderMode(1, alpha, 255 - alpha);
                // The 86 by 162 left panel. Its returned rectangle anchors the base fighter cell,
                // the stat rows and the X where the material grid begins.
                int[] panel = apdat_.DrawBox(g, boxX + 3, boxY + 3, 86, 162, Graphics.GetColorOfRGB(38, 173, 217));
                g.SetRenderMode(0, 255, 0);
                g.SetColor(Graphics.GetColorOfRGB(0, 171, 237));
                // A 6-pixel stripe across the panel, 2 pixels in from each side, just under the
                // caption "強化ファイター" drawn next.
                g.FillRect((float)(panel[0] + 2), (float)(panel[1] + 13), (float)(panel[2] - 4), 6f);
                AppData.DrawStringShadow(g, "強化ファイター", (float)(panel[0] + panel[2] / 2), (float)(panel[1] + 6), AppData.COLOR_WHITE, Graphics.GetColorOfRGB(4, 125, 181), 2, 10);
                int charaX = panel[0] + 19;
                int charaY = panel[1] + 19;
                int cellSize = 51;
                // The base slot's frame is drawn even when human_ is null, so an empty slot still
                // shows and can still be tapped.
                this.DrawCharaBox01(g, charaX, charaY, this.human_, false);
                int numX = 0;
                // The base slot's touch is added whether or not a fighter is set, so tapping it
                // works both to choose a first fighter and to change one.
                surface.GameView.AddTouch(g, 32, charaX, charaY, cellSize, cellSize, 131079, kairo.unity.surface.TouchOption.Create().Margin(0, 0, 0, 0));
                if (this.human_ != null)
                {
                    this.human_.GetCharacter().DrawPanelChara(g, charaX + 21, charaY + 40);
                    int level = this.human_.GetLevel();
                    // The level is drawn right-aligned at the cell's lower right. The X that
                    // DrawNumImage returns is used as the anchor for the level label drawn just
                    // left of the digits.
                    numX = apdat_.DrawNumImage(g, 12, "", level, "", charaX + 50 - 6 + 2, charaY + 36 + 2, 0, 4);
                    apdat_.resCom_.seb[40].DrawFrame(g, (float)(numX - 2), (float)(charaY + 36 + 2), apdat_.resCom_.img, 1, -1);
                    // At the level cap a marker blinks: update_ / 10 % 2 is 0 for ten ticks and 1
                    // for the next ten. For example, update_ 25 gives 2 % 2 = 0 and the marker
                    // shows; update_ 35 gives 1 and it is hidden.
                    if (this.human_.GetLevel() >= this.human_.GetLevelMax() && this.update_ / 10 % 2 == 0)
                    {
                        apdat_.resCom_.seb[121].DrawFrame(g, (float)(numX - 1), (float)(charaY + 36 + 2 + 2), apdat_.resCom_.img, 0, -1);
                    }
                }
                // Seven stat rows, named by Character.PARAM_NAME and spaced 12 pixels apart from
                // 77 below the panel top. With no base fighter every value reads 0, so the layout
                // stays the same.
                for (int i = 0; i < 7; i++)
                {
                    int param = (this.human_ != null) ? this.human_.GetParam(i) : 0;
                    int col = Graphics.GetColorOfRGB(22, 91, 121);
                    AppData.DrawStringShadow(g, data.Character.PARAM_NAME[i], (float)(panel[0] + 5), (float)(panel[1] + 77 + 12 * i), col, AppData.COLOR_WHITE, 1, 9);
                    AppData.DrawStringShadow(g, ":", (float)(panel[0] + 50), (float)(panel[1] + 77 + 12 * i), col, AppData.COLOR_WHITE, 2, 9);
                    apdat_.DrawNumImage(g, 10, "", param, "", panel[0] + 70, panel[1] + 77 + 12 * i + 1, 0, 2);
                }
                // gainExp and price total over the material slots. They are only summed when a
                // base fighter exists, since GetGouseiExp takes the base as its argument. Slots
                // whose id gives no fighter from GetHuman are skipped, so empty slots add nothing.
                int gainExp = 0;
                int price = 0;
                if (this.human_ != null)
                {
                    for (int j = 0; j < this.list1_.Length; j++)
                    {
                        game.Human material = apdat_.GetHuman(this.list1_[j]);
                        if (material != null)
                        {
                            gainExp += material.GetGouseiExp(this.human_);
                            price += material.GetGouseiPrice();
                        }
                    }
                }
                // The info column fills what is left of outer to the right of the panel, less
                // three 3-pixel gaps, and infoX puts its right edge 3 pixels inside outer's right
                // edge.
                int infoW = outer[2] - panel[2] - 3 - 3 - 3;
                int infoH = 20;
                int infoX = outer[0] + outer[2] - infoW - 3;
                int infoY1 = panel[1];
                // The second and third info rows are stacked 25 pixels apart below the box top,
                // while the first lines up with the top of the panel.
                int infoY2 = boxY + 25;
                int infoY3 = infoY2 + 25;
                int[] info = apdat_.DrawBox(g, infoX, infoY1, infoW, infoH, Graphics.GetColorOfRGB(255, 255, 255));
                if (this.human_ != null)
                {
                    // With a base fighter, the first info row shows the level cap (GetLevelMax) on
                    // the left and the experience still needed on the right.
                    apdat_.resCom_.seb[97].DrawFrame(g, (float)info[0], (float)(info[1] + 3), apdat_.resCom_.img, 0, -1);
                    apdat_.resCom_.seb[40].DrawFrame(g, (float)(info[0] + 22), (float)(info[1] + 3 + 2), apdat_.resCom_.img, 0, -1);
                    apdat_.DrawNumImage(g, 21, "", this.human_.GetLevelMax(), "", info[0] + 22 + 18, info[1] + 5, 0, 1);
                    // restExp is the experience needed to reach the next level minus the
                    // experience held. At the cap it is set to -1, a sentinel that swaps the
                    // number for a single glyph.
                    int restExp = this.human_.GetNextExp(this.human_.GetLevel()) - (int)this.human_.exp_;
                    if (this.human_.GetLevel() >= this.human_.GetLevelMax())
                    {
                        restExp = -1;
                    }
                    if (restExp != -1)
                    {
                        numX = apdat_.DrawNumImage(g, 20, "", restExp, "", info[0] + info[2] - 4, info[1] + 5, 0, 4);
                    }
                    else
                    {
                        // At the cap, frame 13 of the number sprite is drawn in place of digits.
                        // numX is set by hand to about where the digits would have begun, so the
                        // label placed at numX - 17 lines up in both cases.
                        apdat_.resNum_.seb[20].DrawFrame(g, (float)(info[0] + info[2] - 4 - 10), (float)(info[1] + 5), apdat_.resNum_.img, 13, -1);
                        numX = info[0] + info[2] - 4 - 11;
                    }
                    numX -= 17;
                    apdat_.resCom_.seb[29].DrawFrame(g, (float)numX, (float)(info[1] + 5), apdat_.resCom_.img, 0, -1);
                }
                else
                {
                    // With no base fighter, a pointer bobs over the empty base slot; update_ / 10
                    // % 2 adds 0 or 1 pixel, so it moves one pixel every ten ticks.
                    apdat_.resInterface_.seb[108].DrawFrame(g, (float)(charaX + 21), (float)(charaY + 22 + 8 + this.update_ / 10 % 2), apdat_.resInterface_.img, 0, -1);
                }
                info = apdat_.DrawBox(g, infoX, infoY2, infoW, infoH, Graphics.GetColorOfRGB(255, 255, 255));
                AppData.DrawString(g, "取得経験値", (float)(info[0] + 8), (float)(info[1] + info[3] / 2), AppData.COLOR_BLACK, 33, 9);
                // The experience gained is drawn right-aligned in the second row, and the returned
                // X places its icon 19 pixels to the left.
                numX = apdat_.DrawNumConnmaImage(g, 20, "", gainExp, "", info[0] + info[2] - 4, info[1] + info[3] / 2, 0, 36);
                apdat_.resCom_.seb[86].DrawFrame(g, (float)(numX - 17 - 2), (float)(info[1] + 6), apdat_.resCom_.img, 0, -1);
                info = apdat_.DrawBox(g, infoX, infoY3, infoW, infoH, Graphics.GetColorOfRGB(255, 255, 255));
                AppData.DrawString(g, "お金", (float)(info[0] + 8), (float)(info[1] + info[3] / 2), AppData.COLOR_BLACK, 33, 9);
                int moneyColor = 21;
                // The price switches from number style 21 to 22 when the player's money is less
                // than it. The same 21/22 switch marks amounts the player cannot afford on every
                // screen in this method.
                if (apdat_.GetMoney() < price)
                {
                    moneyColor = 22;
                }
                apdat_.DrawNumMoneyImage(g, moneyColor, "", price, "", info[0] + info[2] - 4, info[1] + info[3] / 2, 0, 36);
                int materialX = panel[0] + panel[2] + 30;
                int materialY = info[1] + info[3] + 16;
                // Material grid with two columns of 51-pixel cells: k % 2 gives the column and k /
                // 2 the row. For example, k = 3 gives column 1, row 1, at (materialX + 51,
                // materialY + 51).
                for (int k = 0; k < this.list1_.Length; k++)
                {
                    int x = materialX + k % 2 * cellSize;
                    int y = materialY + k / 2 * cellSize;
                    game.Human material = apdat_.GetHuman(this.list1_[k]);
                    // With no base fighter the material slots are drawn at half strength, and the
                    // mode is restored right after each one. Their touches are added only when a
                    // base exists, so materials cannot be picked before the base.
                    if (this.human_ == null)
                    {
                        g.SetRenderMode(0, 128, 127);
                    }
                    this.DrawCharaBox01(g, x, y, material, material != null);
                    if (this.human_ == null)
                    {
                        g.SetRenderMode(0, 255, 0);
                    }
                    if (this.human_ != null)
                    {
                        // 131072 | k puts the slot index in the tag's low bits, so input handling
                        // can tell which material slot was hit.
                        surface.GameView.AddTouch(g, 32, x, y, 42, 44, 131072 | k, kairo.unity.surface.TouchOption.Create().Margin(0, 0, 0, 0));
                    }
                    // The bobbing pointer is shown over the first material slot only while it is
                    // empty and a base is chosen, marking the next slot to fill.
                    if (k == 0 && material == null && this.human_ != null)
                    {
                        apdat_.resInterface_.seb[108].DrawFrame(g, (float)(x + 21), (float)(y + 22 + 8 + this.update_ / 10 % 2), apdat_.resInterface_.img, 0, -1);
                    }
                    if (material != null)
                    {
                        // A material's level and blinking cap marker are drawn the same way as the
                        // base fighter's, at the same offsets within its cell.
                        numX = apdat_.DrawNumImage(g, 12, "", material.GetLevel(), "", x + 50 - 6 + 2, y + 36 + 2, 0, 4);
                        apdat_.resCom_.seb[40].DrawFrame(g, (float)(numX - 2), (float)(y + 36 + 2), apdat_.resCom_.img, 1, -1);
                        if (material.GetLevel() >= material.GetLevelMax() && this.update_ / 10 % 2 == 0)
                        {
                            apdat_.resCom_.seb[121].DrawFrame(g, (float)(numX - 1), (float)(y + 36 + 2 + 2), apdat_.resCom_.img, 0, -1);
                        }
                    }
                }
                // This sprite sits in the gap between the panel and the grid, centred on the first
                // material row: (cellSize - 44) / 2 = 3 pixels below the row top plus the 44 cell
                // height.
                apdat_.resInterface_.seb[21].DrawFrame(g, (float)(panel[0] + panel[2] + 2 + 11), (float)(materialY + 44 + (cellSize - 44) / 2), apdat_.resInterface_.img, 0, -1);
                // The command button is centred horizontally in the bottom 46-pixel strip.
                this.AddCommandButton(g, VIEW_X + (VIEW_W - 120) / 2, VIEW_H - 46 + 8, "強化する", 0, 131078);
            }
            else if (this.type_ == 30)
            {
                // The window leaves 20 pixels above it for the title bar drawn next, and the pair
                // is centred above the bottom strip.
                int[] wnd = this.DrawFillWindow(g, 0, (VIEW_H - 200 - 20 - 46) / 2 + 20, 240, 200, null, 0);
                apdat_.DrawTitleBar01(g, VIEW_W / 2, (VIEW_H - 200 - 20 - 46) / 2, "結果発表");
                g.SetColor(AppData.COLOR_WHITE);
                g.PushFont(10);
                g.DrawString(this.human_.GetName(), (float)(wnd[WNDRET_LEFT] + 66), (float)(wnd[WNDRET_TOP] + 13), 2);
                g.PopFont();
                int stageX = wnd[WNDRET_LEFT] + 6;
                int stageY = wnd[WNDRET_TOP] + 36;
                int stageW = VIEW_W - 12;
                int stageH = 59;
                g.SetColor(255, 209, 25);
                g.DrawRect2((float)stageX, (float)stageY, (float)stageW, (float)stageH);
                // The stage is clipped to just inside its 1-pixel border. This clip is undone with
                // ClearClip after the running total rather than with PopClip.
                g.ClipRect((float)(stageX + 1), (float)(stageY + 1), (float)(stageW - 2), (float)(stageH - 2), true);
                apdat_.resCom_.seb[0].DrawFrame(g, (float)stageX, (float)stageY, apdat_.resCom_.img, 0, -1);
                // Centres the enemy row: enemies stand 30 pixels apart, and the start moves 10
                // pixels left for each extra enemy. For example, with 3 enemies the base is stageX
                // + stageW / 2 + 15 - 20, and they stand at +0, +30 and +60 from it.
                int enemyBaseX = stageX + stageW / 2 + 15 - 10 * (this.ary1_.Size() - 1);
                int groundY = stageY + 52;
                Vector expPopups = new Vector();
                // Enemies are drawn from last to first, so the left ones are drawn over the ones
                // on their right.
                for (int i = this.ary1_.Size() - 1; i >= 0; i--)
                {
                    int enemyX = enemyBaseX + 30 * i;
                    game.Human enemy = (game.Human)this.ary1_.ElementAt(i);
                    int knockX = 0;
                    int shake = 0;
                    int hitFrame = -1;
                    bool visible = true;
                    int sebIndex = enemy.GetCharacter().GetSebWait();
                    for (int j = 0; j < this.list2_.Length; j++)
                    {
                        // list2_ is split into equal runs, one per enemy: hits j from i * perEnemy
                        // up to (i + 1) * perEnemy belong to enemy i. For example, 6 hits and 3
                        // enemies give 2 each, and enemy 1 owns j = 2 and 3. The division is
                        // integer, so with 7 hits j = 6 belongs to no enemy.
                        int perEnemy = this.list2_.Length / this.ary1_.Size();
                        if (j >= (i + 1) * perEnemy || j < i * perEnemy)
                        {
                            continue;
                        }
                        // Only the last hit in an enemy's run knocks it back, for 20 frames.
                        // hitFrame counts from 0, knockX eases from 0 to 100 over 6 frames, and
                        // shake runs 0, -1, -2, -3 for frames 0 to 3, then -2, -1, 0 for frames 4
                        // to 6.
                        if (j % perEnemy == perEnemy - 1 && this.frame_ >= this.list2_[j] && this.frame_ < this.list2_[j] + 20)
                        {
                            hitFrame = this.frame_ - this.list2_[j];
                            knockX = kairo.unity.graph.Graph.Easing(0, 100, 6, hitFrame, 80);
                            if (hitFrame <= 3)
                            {
                                shake = -hitFrame;
                            }
                            else if (hitFrame <= 6)
                            {
                                shake = hitFrame - 6;
                            }
                            sebIndex = enemy.GetCharacter().GetSebKnockBack();
                        }
                        // Every hit, not just the last, adds an experience popup while its
                        // 20-frame window lasts. The popup holds list3_[j], sits 18 pixels left of
                        // the enemy and rises one pixel per frame from 24 above the ground. Popups
                        // are gathered here and drawn after the fighter so they appear on top.
                        if (this.frame_ >= this.list2_[j] && this.frame_ < this.list2_[j] + 20)
                        {
                            expPopups.AddElement(new int[]
                            {
                                this.list3_[j],
                                enemyX - 18,
                                groundY - (this.frame_ - this.list2_[j]) - 24
                            });
                        }
                        // Once frame_ passes the last hit's start by the length of the hit effect,
                        // the enemy is hidden; the break skips the rest of its hits.
                        if (j % perEnemy == perEnemy - 1 && this.frame_ >= this.list2_[j] + apdat_.resGame_.seb[0].GetMaxFrame())
                        {
                            visible = false;
                            break;
                        }
                        // During frames 0 to 2 of any hit, the enemy is nudged one pixel and shown
                        // in its damage pose, unless the knockback is already running. The break
                        // means the first hit that matches ends the scan for this enemy.
                        if (this.frame_ >= this.list2_[j] && this.frame_ <= this.list2_[j] + 2)
                        {
                            if (hitFrame == -1)
                            {
                                knockX = 1;
                                sebIndex = enemy.GetCharacter().GetSebDamage();
                            }
                            break;
                        }
                    }
                    if (visible)
                    {
                        // shake is added to the enemy's own flist1_ value, and that sum is passed
                        // as the third drawing argument; the pose from the checks above is passed
                        // after it.
                        enemy.GetCharacter().Draw(g, enemyX + knockX, groundY, (int)this.flist1_[i] + shake, sebIndex + 1, 0);
                    }
                    // The hit effect plays at the enemy's position, with hitFrame as its animation
                    // frame, only during the knockback window.
                    if (hitFrame != -1)
                    {
                        apdat_.resGame_.seb[0].DrawFrame(g, (float)enemyX, (float)groundY, apdat_.resGame_.img, hitFrame, -1);
                    }
                }
                int frameIndex = 0;
                int bodySeb = this.human_.GetCharacter().GetSebWalk();
                // qlist3_ rows are {motion, end frame} in order. The first row whose end is still
                // ahead of frame_ sets the pose: -1 loops the wait pose, -2 loops the walk from
                // the previous row's end, and any other value indexes attackMotionData_ and plays
                // from the previous row's end. For example, rows {-2, 30}, {5, 50} at frame 40
                // give motion 5 at frame 10. Past every row, the walk pose at frame 0 is used.
                for (int n = 0; n < this.qlist3_.Length; n++)
                {
                    if (this.frame_ < this.qlist3_[n][1])
                    {
                        if (this.qlist3_[n][0] == -1)
                        {
                            bodySeb = this.human_.GetCharacter().GetSebWait();
                            frameIndex = this.frame_ % apdat_.resBody_.seb[bodySeb].GetMaxFrame();
                            break;
                        }
                        if (this.qlist3_[n][0] == -2)
                        {
                            bodySeb = this.human_.GetCharacter().GetSebWalk();
                            int start = 0;
                            if (n > 0)
                            {
                                start = this.qlist3_[n - 1][1];
                            }
                            frameIndex = (this.frame_ - start) % apdat_.resBody_.seb[bodySeb].GetMaxFrame();
                            break;
                        }
                        data.AttackMotionData motion = apdat_.attackMotionData_[this.qlist3_[n][0]];
                        int motionStart = 0;
                        if (n > 0)
                        {
                            motionStart = this.qlist3_[n - 1][1];
                        }
                        frameIndex = this.frame_ - motionStart;
                        bodySeb = motion.seb_;
                        break;
                    }
                }
                this.human_.DrawHuman(g, (int)this.fvalue1_, stageY + 52, bodySeb, frameIndex);
                for (int p = 0; p < expPopups.Size(); p++)
                {
                    int[] popup = (int[])expPopups.ElementAt(p);
                    apdat_.resCom_.seb[86].DrawFrame(g, (float)popup[1], (float)(popup[2] + 1), apdat_.resCom_.img, 0, -1);
                    apdat_.DrawNumImage(g, 21, AppData.NUM_PLUS, popup[0], "", popup[1] + 18, popup[2], 0, 1);
                }
                // The running total value3_ is drawn at the stage's top right, with its icon
                // placed 18 pixels left of where the digits begin.
                int totalX = apdat_.DrawNumImage(g, 21, "", this.value3_, "", stageX + stageW - 3, stageY + 2, 0, 4);
                apdat_.resCom_.seb[86].DrawFrame(g, (float)(totalX - 18), (float)(stageY + 3), apdat_.resCom_.img, 0, -1);
                g.ClearClip();
                // frame2_ above 0 means the level-up reveal is running. elapsed rises as frame2_
                // falls, and the clip width eases from 0 to the label width over 10 frames,
                // starting at the label's left edge, so the label is wiped in from left to right
                // over the fighter.
                if (this.frame2_ > 0)
                {
                    int elapsed = POWERUP_FRAME - this.frame2_;
                    int labelY = stageY + 52 - this.human_.GetCharacter().height_ - 6;
                    // The wipe width is read from the data of sprite frame 1, the frame drawn as
                    // the label.
                    int labelW = apdat_.resCom_.seb[0].GetSprite(1, 0)[4] + 1;
                    int clipW = kairo.unity.graph.Graph.Easing(0, labelW, 10, elapsed, 80);
                    g.SetClip(this.fvalue1_ - labelW / 2, 0f, (float)clipW, 240f);
                    apdat_.resCom_.seb[0].DrawFrame(g, this.fvalue1_, (float)labelY, apdat_.resCom_.img, 1, -1);
                    g.ClearClip();
                }
                // level, exp and nextExp feed the gauge and the stat table. While frame2_ is above
                // 80, the level before the gain is shown with exp set to that level's requirement,
                // so the gauge stays full until the table starts counting.
                int level = this.human_.GetLevel();
                int exp = (int)this.human_.exp_;
                int nextExp = this.human_.GetNextExp(this.human_.GetLevel());
                if (this.frame2_ > 80)
                {
                    level--;
                    nextExp = this.human_.GetNextExp(level);
                    exp = nextExp;
                }
                // The level number here reads GetLevel directly, not the adjusted level above.
                apdat_.resCom_.seb[40].DrawFrame(g, (float)(wnd[WNDRET_LEFT] + 111), (float)(wnd[WNDRET_TOP] + 13), apdat_.resCom_.img, 0, -1);
                apdat_.DrawNumImage(g, 12, "", this.human_.GetLevel(), "", wnd[WNDRET_LEFT] + 111 + 30, wnd[WNDRET_TOP] + 13, 0, 2);
                // The cap marker only blinks once frame2_ has reached 1.
                if (this.frame2_ == 1 && this.human_.GetLevel() >= this.human_.GetLevelMax() && this.update_ / 10 % 2 == 0)
                {
                    apdat_.resCom_.seb[121].DrawFrame(g, (float)(wnd[WNDRET_LEFT] + 111 + 30), (float)(wnd[WNDRET_TOP] + 13 + 2), apdat_.resCom_.img, 1, -1);
                }
                // The level cap (GetLevelMax) is drawn to the right of the current level in the
                // window's header.
                apdat_.resCom_.seb[97].DrawFrame(g, (float)(wnd[WNDRET_LEFT] + 162), (float)(wnd[WNDRET_TOP] + 13 - 2), apdat_.resCom_.img, 0, -1);
                apdat_.resCom_.seb[40].DrawFrame(g, (float)(wnd[WNDRET_LEFT] + 162 + 24), (float)(wnd[WNDRET_TOP] + 13), apdat_.resCom_.img, 0, -1);
                apdat_.DrawNumImage(g, 12, "", this.human_.GetLevelMax(), "", wnd[WNDRET_LEFT] + 162 + 24 + 30, wnd[WNDRET_TOP] + 13, 0, 2);
                // The same -1 sentinel as on the enhancement screen swaps the remaining experience
                // for one glyph at the level cap.
                int restExp = this.human_.GetNextExp(this.human_.GetLevel()) - (int)this.human_.exp_;
                if (this.human_.GetLevel() >= this.human_.GetLevelMax())
                {
                    restExp = -1;
                }
                apdat_.resCom_.seb[86].DrawFrame(g, (float)(wnd[WNDRET_LEFT] + 62), (float)(wnd[WNDRET_TOP] + 26), apdat_.resCom_.img, 0, -1);
                // The gauge shows exp against nextExp, both possibly replaced by the previous
                // level's values while frame2_ is above 80.
                apdat_.DrawGauge02(g, wnd[WNDRET_LEFT] + 81, wnd[WNDRET_TOP] + 26, 80, exp, nextExp, 0);
                // A burst plays over the gauge as frame2_ drops below 85: effectFrame = 85 -
                // frame2_, so frame2_ 80 shows frame 5, and drawing stops once the sprite's frames
                // run out.
                if (this.frame2_ < 85)
                {
                    int effectFrame = 85 - this.frame2_;
                    int maxFrame = apdat_.resCom_.seb[59].GetMaxFrame();
                    if (effectFrame < maxFrame)
                    {
                        apdat_.resCom_.seb[59].DrawFrame(g, (float)(wnd[WNDRET_LEFT] + 81 + 40), (float)(wnd[WNDRET_TOP] + 25 + 4), apdat_.resCom_.img, effectFrame, -1);
                    }
                }
                apdat_.resCom_.seb[29].DrawFrame(g, (float)(wnd[WNDRET_LEFT] + 163), (float)(wnd[WNDRET_TOP] + 25), apdat_.resCom_.img, 0, -1);
                if (restExp != -1)
                {
                    apdat_.DrawNumImage(g, 20, "", restExp, "", wnd[WNDRET_LEFT] + 180, wnd[WNDRET_TOP] + 25, 0, 1);
                }
                else
                {
                    apdat_.resNum_.seb[20].DrawFrame(g, (float)(wnd[WNDRET_LEFT] + 180), (float)(wnd[WNDRET_TOP] + 25), apdat_.resNum_.img, 13, -1);
                }
                int paramX = wnd[WNDRET_LEFT] + 6;
                int paramY = wnd[WNDRET_TOP] + 97;
                int paramW = 229;
                int paramH = 93;
                int[] paramBox = AppData.FillRect2(g, paramX, paramY, paramW, paramH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                // Each stat is read for level, which is already lowered by one while frame2_ is
                // above 80. When the reveal is running, the previous-level values give the old
                // numbers and the gain for each row.
                int hp = this.human_.GetHpMax(level, true);
                int mp = this.human_.GetMpMax(level, true);
                int power = this.human_.GetPower(level, true);
                int defence = this.human_.GetDefence(level, true);
                int speed = this.human_.GetSpeed(level, true);
                int chiryoku = this.human_.GetChiryoku(level, true);
                int cost = this.human_.GetCostMax(level, true);
                int prevHp = hp;
                int prevMp = mp;
                int prevPower = power;
                int prevDefence = defence;
                int prevChiryoku = chiryoku;
                int prevSpeed = speed;
                int prevCost = cost;
                int diffHp = 0;
                int diffMp = 0;
                int diffPower = 0;
                int diffDefence = 0;
                int diffChiryoku = 0;
                int diffSpeed = 0;
                int diffCost = 0;
                // Every row starts at delay 88. Inside the reveal, each stat that rises, taken in
                // table order, has its delay lowered by 10 times its place among the rising stats:
                // the first gets 78, the second 68, and so on. As frame2_ counts down, a lower
                // delay is reached later, so the rising rows animate one after another, top to
                // bottom.
                int delayHp = 88;
                int delayMp = 88;
                int delayPower = 88;
                int delayDefence = 88;
                int delayChiryoku = 88;
                int delaySpeed = 88;
                int delayCost = 88;
                if (this.frame2_ > 0)
                {
                    prevHp = this.human_.GetHpMax(level - 1, true);
                    prevMp = this.human_.GetMpMax(level - 1, true);
                    prevPower = this.human_.GetPower(level - 1, true);
                    prevDefence = this.human_.GetDefence(level - 1, true);
                    prevChiryoku = this.human_.GetChiryoku(level - 1, true);
                    prevSpeed = this.human_.GetSpeed(level - 1, true);
                    prevCost = this.human_.GetCostMax(level - 1, true);
                    diffHp = hp - prevHp;
                    diffMp = mp - prevMp;
                    diffPower = power - prevPower;
                    diffDefence = defence - prevDefence;
                    diffChiryoku = chiryoku - prevChiryoku;
                    diffSpeed = speed - prevSpeed;
                    diffCost = cost - prevCost;
                    // order counts only rising stats. For example, if only HP and Power rise, HP
                    // gets delay 78 and Power 68, and the other rows keep 88.
                    int order = 1;
                    if (diffHp > 0)
                    {
                        delayHp -= 10 * order;
                        order++;
                    }
                    if (diffMp > 0)
                    {
                        delayMp -= 10 * order;
                        order++;
                    }
                    if (diffPower > 0)
                    {
                        delayPower -= 10 * order;
                        order++;
                    }
                    if (diffDefence > 0)
                    {
                        delayDefence -= 10 * order;
                        order++;
                    }
                    if (diffChiryoku > 0)
                    {
                        delayChiryoku -= 10 * order;
                        order++;
                    }
                    if (diffSpeed > 0)
                    {
                        delaySpeed -= 10 * order;
                        order++;
                    }
                    if (diffCost > 0)
                    {
                        delayCost -= 10 * order;
                        order++;
                    }
                }
                // The seven rows are filled from the locals above in the same order as
                // Character.PARAM_NAME: HP, MP, power, defence, chiryoku, speed, cost.
                for (int row = 0; row < 7; row++)
                {
                    int value = 0;
                    int prev = 0;
                    int diff = 0;
                    int delay = 0;
                    if (row == 0)
                    {
                        value = hp;
                        prev = prevHp;
                        diff = diffHp;
                        delay = delayHp;
                    }
                    if (row == 1)
                    {
                        value = mp;
                        prev = prevMp;
                        diff = diffMp;
                        delay = delayMp;
                    }
                    if (row == 2)
                    {
                        value = power;
                        prev = prevPower;
                        diff = diffPower;
                        delay = delayPower;
                    }
                    if (row == 3)
                    {
                        value = defence;
                        prev = prevDefence;
                        diff = diffDefence;
                        delay = delayDefence;
                    }
                    if (row == 4)
                    {
                        value = chiryoku;
                        prev = prevChiryoku;
                        diff = diffChiryoku;
                        delay = delayChiryoku;
                    }
                    if (row == 5)
                    {
                        value = speed;
                        prev = prevSpeed;
                        diff = diffSpeed;
                        delay = delaySpeed;
                    }
                    if (row == 6)
                    {
                        value = cost;
                        prev = prevCost;
                        diff = diffCost;
                        delay = delayCost;
                    }
                    AppData.DrawStringShadow(g, data.Character.PARAM_NAME[row], (float)(paramBox[0] + paramBox[2] / 2 - 46), (float)(paramBox[1] + 6 + 12 * row), AppData.COLOR_BLACK, AppData.COLOR_WHITE, 1, 10);
                    AppData.DrawStringShadow(g, ":", (float)(paramBox[0] + paramBox[2] / 2), (float)(paramBox[1] + 6 + 12 * row), AppData.COLOR_BLACK, AppData.COLOR_WHITE, 2, 10);
                    // Within frames 80 down to 1, a row shows its old value until frame2_ falls
                    // below its delay, then eases from the old value to the new over 10 frames,
                    // with delay - frame2_ as the step. Rows with no gain keep the new value
                    // throughout.
                    if (this.frame2_ > 0 && this.frame2_ <= 80)
                    {
                        if (this.frame2_ >= delay)
                        {
                            value = prev;
                        }
                        else if (this.frame2_ < delay && diff != 0)
                        {
                            value = kairo.unity.graph.Graph.Easing(prev, value, 10, delay - this.frame2_, 80);
                        }
                    }
                    apdat_.DrawNumImage(g, 4, "", value, "", paramBox[0] + paramBox[2] / 2 + 43, paramBox[1] + 6 + 12 * row, 0, 4);
                    // A "+gain" badge is shown once the row's turn begins. bump lifts it one pixel
                    // while frame2_ is 6 to 9 below the delay; for example, with delay 78 that is
                    // frame2_ 69 to 72.
                    if (this.frame2_ > 0 && this.frame2_ < delay && diff != 0)
                    {
                        int bump = (this.frame2_ < delay - 5 && this.frame2_ > delay - 10) ? 1 : 0;
                        apdat_.DrawNumImage(g, 20, AppData.NUM_PLUS, diff, "", paramBox[0] + paramBox[2] / 2 + 43 + 2, paramBox[1] + 6 + 12 * row - bump, 0, 1);
                    }
                }
                // The prompt sprite appears in the table's corner once frame2_ reaches 1.
                if (this.frame2_ == 1)
                {
                    apdat_.resCom_.seb[8].Draw(g, (float)(paramBox[0] + paramBox[2] - 10), (float)(paramBox[1] + paramBox[3] - 10), apdat_.resCom_.img, -1);
                }
                // This screen adds its touch on every frame, at any point in the animation.
                surface.GameView.AddTouch(2);
            }
            else if (this.type_ == TYPE_SKILL_LIST)
            {
                this.DrawFullScreenTitle(g, "どのスキルを装備しますか？");
                int listTop = 34;
                // Centres numMaxViewW_ columns of 180-pixel rows.
                int listX = (VIEW_W - 180 * this.numMaxViewW_) / 2;
                int spacing = 2;
                // The list screens follow one pattern: ScrollList updates the scroll state for
                // this row height and spacing; a scroll bar is drawn only when there are more
                // elements than fit; the list is clipped; a drag touch is added; visible rows are
                // drawn; then the clip is popped and the description box drawn.
                this.ScrollList(28, spacing, false, false);
                int extra = 0;
                int viewH = this.listViewH_;
                int linesNum = this.GetLinesNum();
                // Each line takes 28 + 2 = 30 pixels, minus the spacing after the last line. For
                // example, 5 lines give 148.
                int contentH = linesNum * 30 - spacing;
                if (this.numElements_ > this.numMaxViewW_ * this.numMaxViewH_)
                {
                    // The bar sits one pixel right of the last column. touchScroll_ is added to
                    // each row's Y, so scrolling down makes it negative, and its negation is the
                    // bar position.
                    apdat_.DrawVerticalScroll00(g, listX + 180 * this.numMaxViewW_ + 1, listTop, 8, viewH + extra, -this.touchScroll_, contentH, viewH);
                }
                g.ClipRect(0f, (float)listTop, (float)VIEW_W, (float)this.listViewH_, true);
                // On the first touch with id 17, the drag region becomes a 2000-pixel square from
                // -1000, so a drag keeps tracking when the finger leaves the list; otherwise only
                // the list area is drag-sensitive.
                if (this.view_.CheckFirstTouch(17))
                {
                    surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(32));
                }
                else
                {
                    surface.GameView.AddTouch(g, 17, listX, listTop, this.view_.GetGameWidth(), viewH, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(1));
                }
                for (int i = 0; i < this.numElements_; i++)
                {
                    // Lines more than one away from the visible range scrollValue_ - 1 to
                    // scrollValue_ + numMaxViewH_ + 1 are skipped, so a long list costs only a few
                    // rows per frame.
                    if (i / this.numMaxViewW_ < this.scrollValue_ - 1 || i / this.numMaxViewW_ > this.scrollValue_ + this.numMaxViewH_ + 1)
                    {
                        continue;
                    }
                    int x = listX + i % this.numMaxViewW_ * 180;
                    int y = listTop + i / this.numMaxViewW_ * 30 + this.touchScroll_;
                    // numElements_ can be larger than ary1_, for instance to fill the grid; cells
                    // past the collection's end are not drawn.
                    if (i >= this.ary1_.Size())
                    {
                        continue;
                    }
                    game.Skill skill = (game.Skill)this.ary1_.ElementAt(i);
                    // DrawListBox highlights the row whose index equals select_ and returns its
                    // rectangle for the contents.
                    int[] box = AppData.DrawListBox(g, x, y, 180, 28, this.select_ == i, false);
                    apdat_.DrawSkillStar(g, skill.GetAttackMotionData(), box[0] + 12, box[1] + 14 - 10);
                    g.PushFont(10);
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(skill.GetName(), (float)(box[0] + 12 + 18), (float)(box[1] + 14 - 1), 33);
                    g.SetColor(AppData.COLOR_BLUE);
                    // The MP cost is drawn right-aligned at the row's right edge, and the "MP"
                    // text is placed just left of the returned X.
                    int mpX = apdat_.DrawNumImage(g, 8, "", skill.GetMp(), "", box[0] + box[2] - 12, box[1] + 14 - 1, 0, 36);
                    g.DrawString("MP", (float)(mpX - 1), (float)(box[1] + 14 - 1), 36);
                    g.PopFont();
                    // The row's touch is added after drawing, with the list top and view height
                    // passed along with the index i.
                    this.AddScrollListTouch(g, x, y, 180, 28, listTop, viewH, i, 21, 131072);
                }
                // Pops the clip set by ClipRect for the list area.
                g.PopClip();
                int descX = 45;
                int descY = VIEW_H - 46 + 1;
                int alpha = 153;
                // The description box is blended at about 60 percent.
                g.SetRenderMode(1, alpha, 255 - alpha);
                int[] desc = apdat_.DrawBox(g, descX, descY, VIEW_W - 90, 44, Graphics.GetColorOfRGB(214, 241, 255));
                g.SetRenderMode(0, 255, 0);
                // The description is filled only when select_ falls inside ary1_, so -1 or a stale
                // index leaves the box empty.
                if (this.select_ >= 0 && this.select_ < this.ary1_.Size())
                {
                    game.Skill selected = (game.Skill)this.ary1_.ElementAt(this.select_);
                    AppData.DrawString(g, selected.GetAttackMotionData().name_, (float)(desc[0] + 3), (float)(desc[1] + 3), AppData.COLOR_BLACK, 1, 8);
                    g.PushFont(8);
                    TextLayout.Draw(g, selected.GetAttackMotionData().explain_, (float)(desc[0] + 3), (float)(desc[1] + 3 + 11), (float)(desc[2] - 6), 22f, AppData.COLOR_BLACK, 3, 1);
                    g.PopFont();
                }
            }
            else if (this.type_ == 38)
            {
                this.DrawFullScreenTitle(g, "どの能力を装備しますか？");
                int listTop = 49;
                int listX = (VIEW_W - 200 * this.numMaxViewW_) / 2;
                int spacing = 2;
                this.ScrollList(28, spacing, false, false);
                int extra = 0;
                int viewH = this.listViewH_;
                int linesNum = this.GetLinesNum();
                int contentH = linesNum * 30 - spacing;
                if (this.numElements_ > this.numMaxViewW_ * this.numMaxViewH_)
                {
                    apdat_.DrawVerticalScroll00(g, listX + 200 * this.numMaxViewW_ + 1, listTop, 8, viewH + extra, -this.touchScroll_, contentH, viewH);
                }
                // The cost header: GetCost ends right-aligned at costX + 77, a separator glyph
                // (frame 23) sits at +78, and GetCostMax starts at +86.
                int costX = listX + 42;
                apdat_.resCom_.seb[99].DrawFrame(g, (float)costX, 32f, apdat_.resCom_.img, 0, -1);
                apdat_.resCom_.seb[168].DrawFrame(g, (float)(costX + 5), 33f, apdat_.resCom_.img, 0, -1);
                apdat_.resNum_.seb[20].DrawFrame(g, (float)(costX + 78), 34f, apdat_.resNum_.img, 23, -1);
                apdat_.DrawNumImage(g, 20, "", this.human_.GetCost(), "", costX + 77, 34, 0, 4);
                apdat_.DrawNumImage(g, 20, "", this.human_.GetCostMax(), "", costX + 86, 34, 0, 1);
                g.ClipRect(0f, (float)listTop, (float)VIEW_W, (float)this.listViewH_, true);
                if (this.view_.CheckFirstTouch(17))
                {
                    surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(32));
                }
                else
                {
                    surface.GameView.AddTouch(g, 17, listX, listTop, this.view_.GetGameWidth(), viewH, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(1));
                }
                // kosei is read once before the loop; locked rows use it to find the level at
                // which the ability unlocks.
                data.KoseiData kosei = this.human_.GetKosei();
                for (int i = 0; i < this.numElements_; i++)
                {
                    if (i / this.numMaxViewW_ < this.scrollValue_ - 1 || i / this.numMaxViewW_ > this.scrollValue_ + this.numMaxViewH_ + 1)
                    {
                        continue;
                    }
                    int x = listX + i % this.numMaxViewW_ * 200;
                    int y = listTop + i / this.numMaxViewW_ * 30 + this.touchScroll_;
                    if (i >= this.ary1_.Size())
                    {
                        continue;
                    }
                    game.Nouryoku nouryoku = (game.Nouryoku)this.ary1_.ElementAt(i);
                    int[] box = AppData.DrawListBox(g, x, y, 200, 28, nouryoku.IsEquip(), !nouryoku.enable_);
                    if (nouryoku.enable_)
                    {
                        g.PushFont(10);
                        g.SetColor(AppData.COLOR_BLACK);
                        g.DrawString(nouryoku.GetName(), (float)(box[0] + 16 + 10 + 2), (float)(box[1] + 14), 33);
                        g.PopFont();
                        // "装備中" (equipped) blinks on equipped rows every ten ticks.
                        if (nouryoku.IsEquip() && this.update_ / 10 % 2 == 0)
                        {
                            AppData.DrawStringBold(g, "装備中", (float)(box[0] + box[2] - 44), (float)(box[1] + 14), AppData.COLOR_WHITE, AppData.COLOR_BLUE, 36, 10);
                        }
                        g.PushFont(10);
                        g.SetColor(AppData.COLOR_BLACK);
                        g.DrawString("ｺｽﾄ:" + nouryoku.GetCost(), (float)(box[0] + box[2] - 16), (float)(box[1] + 14), 36);
                        g.PopFont();
                    }
                    else
                    {
                        apdat_.resCom_.seb[108].DrawFrame(g, (float)(box[0] + 16), (float)(box[1] + 7), apdat_.resCom_.img, 0, -1);
                        g.PushFont(10);
                        g.SetColor(AppData.COLOR_BLACK);
                        string s;
                        // A locked row alternates every ten ticks between the ability's name and
                        // "レベル<0>で解放" (unlocked at level N), with N from GetSyuutokuLevel.
                        if (this.update_ / 10 % 2 == 0)
                        {
                            s = nouryoku.GetName();
                        }
                        else
                        {
                            s = StringUtil.Replace("レベル<0>で解放", java.lang.JString.ValueOf(kosei.GetSyuutokuLevel(nouryoku.GetData())));
                        }
                        g.DrawString(s, (float)(box[0] + 16 + 10 + 2), (float)(box[1] + 14), 33);
                        g.DrawString("ｺｽﾄ:" + nouryoku.GetCost(), (float)(box[0] + box[2] - 16), (float)(box[1] + 14), 36);
                        g.PopFont();
                    }
                    this.AddScrollListTouch(g, x, y, 200, 28, listTop, viewH, i, 5, 131072);
                }
                g.PopClip();
                int descX = 45;
                int descY = VIEW_H - 46 + 1;
                int[] desc = apdat_.DrawBox(g, descX, descY, VIEW_W - 90, 44, Graphics.GetColorOfRGB(234, 249, 255));
                // The description is shown only when the selected ability is enabled, so selecting
                // a locked row leaves the box empty.
                if (this.select_ >= 0 && this.select_ < this.ary1_.Size())
                {
                    game.Nouryoku selected = (game.Nouryoku)this.ary1_.ElementAt(this.select_);
                    if (selected.enable_)
                    {
                        g.PushFont(8);
                        g.SetColor(AppData.COLOR_BLACK);
                        g.DrawString(selected.GetData().name_, (float)(desc[0] + 3), (float)(desc[1] + 3));
                        TextLayout.Draw(g, selected.GetData().GetExcplain(), (float)(desc[0] + 3), (float)(desc[1] + 3 + 11), (float)(desc[2] - 6), 22f, AppData.COLOR_BLACK, 3, 1);
                        g.PopFont();
                    }
                }
            }
            else if (this.type_ == TYPE_NOURYOKU_SYUUTOKU_LIST)
            {
                this.DrawFullScreenTitle(g, "習得する能力");
                int listTop = 34;
                int listX = (VIEW_W - 200 * this.numMaxViewW_) / 2;
                int spacing = 2;
                this.ScrollList(28, spacing, false, false);
                int extra = 0;
                int viewH = this.listViewH_;
                int linesNum = this.GetLinesNum();
                int contentH = linesNum * 30 - spacing;
                if (this.numElements_ > this.numMaxViewW_ * this.numMaxViewH_)
                {
                    apdat_.DrawVerticalScroll00(g, listX + 200 * this.numMaxViewW_ + 1, listTop, 8, viewH + extra, -this.touchScroll_, contentH, viewH);
                }
                g.ClipRect(0f, (float)listTop, (float)VIEW_W, (float)this.listViewH_, true);
                if (this.view_.CheckFirstTouch(17))
                {
                    surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(32));
                }
                else
                {
                    surface.GameView.AddTouch(g, 17, listX, listTop, this.view_.GetGameWidth(), viewH, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(1));
                }
                // The total price of the chosen abilities is shown in the footer. Each unlearned
                // row's price is coloured 22 when this total, not the row's own price, is more
                // than the player's money, so all prices switch colour together.
                int total = 0;
                for (int i = 0; i < this.ary3_.Size(); i++)
                {
                    data.NouryokuData chosen = (data.NouryokuData)this.ary3_.ElementAt(i);
                    total += chosen.money_;
                }
                for (int i = 0; i < this.numElements_; i++)
                {
                    if (i / this.numMaxViewW_ < this.scrollValue_ - 1 || i / this.numMaxViewW_ > this.scrollValue_ + this.numMaxViewH_ + 1)
                    {
                        continue;
                    }
                    int x = listX + i % this.numMaxViewW_ * 200;
                    int y = listTop + i / this.numMaxViewW_ * 30 + this.touchScroll_;
                    if (i >= this.ary1_.Size())
                    {
                        continue;
                    }
                    data.NouryokuData nouryokuData = (data.NouryokuData)this.ary1_.ElementAt(i);
                    // A row is highlighted when chosen, and greyed when it is in ary2_ or ary4_.
                    int[] box = AppData.DrawListBox(g, x, y, 200, 28, this.ary3_.Contains(nouryokuData), this.ary2_.Contains(nouryokuData) || this.ary4_.Contains(nouryokuData));
                    if (!this.ary2_.Contains(nouryokuData))
                    {
                        g.SetColor(AppData.COLOR_BLACK);
                        g.PushFont(10);
                        g.DrawString(nouryokuData.name_, (float)(box[0] + 8), (float)(box[1] + 14), 33);
                        g.DrawString("ｺｽﾄ:" + nouryokuData.cost_, (float)(box[0] + box[2] - 60 + 5), (float)(box[1] + 14), 36);
                        g.PopFont();
                        // A learned row shows "習得済" (learned) in place of a price.
                        if (this.ary4_.Contains(nouryokuData))
                        {
                            AppData.DrawStringBold(g, "習得済", (float)(box[0] + box[2] - 16 + 5), (float)(box[1] + 14), Graphics.GetColorOfRGB(212, 20, 0), Graphics.GetColorOfRGB(196, 196, 196), 36, 10);
                        }
                        else
                        {
                            int moneyColor = 21;
                            if (total > apdat_.GetMoney())
                            {
                                moneyColor = 22;
                            }
                            apdat_.DrawNumMoneyImage(g, moneyColor, "", nouryokuData.money_, "", box[0] + box[2] - 16 + 5, box[1] + 14, 0, 36);
                        }
                    }
                    else
                    {
                        apdat_.resCom_.seb[108].DrawFrame(g, (float)(box[0] + 16), (float)(box[1] + 7), apdat_.resCom_.img, 0, -1);
                        g.PushFont(10);
                        g.SetColor(AppData.COLOR_BLACK);
                        string s;
                        // draw_ / 20 % 2 switches every twenty ticks, half the speed of the
                        // update_ blinks elsewhere. A blocked row alternates its name with the
                        // reason it is blocked, and the cost shows only in the name phase.
                        if (this.draw_ / 20 % 2 == 0)
                        {
                            s = nouryokuData.name_;
                        }
                        else if (this.ary5_.Contains(nouryokuData))
                        {
                            s = "この能力は覚えることができません";
                        }
                        else
                        {
                            s = "習得していないので教えれません";
                        }
                        g.DrawString(s, (float)(box[0] + 16 + 10 + 2), (float)(box[1] + 14), 33);
                        if (this.draw_ / 20 % 2 == 0)
                        {
                            g.DrawString("ｺｽﾄ:" + nouryokuData.cost_, (float)(box[0] + box[2] - 60 + 5), (float)(box[1] + 14), 36);
                        }
                        g.PopFont();
                    }
                    this.AddScrollListTouch(g, x, y, 200, 28, listTop, viewH, i, 5, 131072);
                }
                g.PopClip();
                int frameH = apdat_.resInterface_.seb[70].GetBoundingRect()[3];
                int frameX = 9;
                int frameY = VIEW_H - 46 - 29 + 3;
                apdat_.resInterface_.seb[70].DrawFrame(g, (float)frameX, (float)frameY, apdat_.resInterface_.img, 0, -1);
                g.PushFont(10);
                g.SetColor(AppData.COLOR_WHITE);
                g.DrawString("合計金額", (float)(frameX + 9), (float)(frameY + frameH / 2), 32);
                g.PopFont();
                // The footer total repeats the same sum as the rows, always in number style 21.
                apdat_.DrawNumMoneyImage(g, 21, "", total, "", frameX + 144, frameY + frameH / 2, 0, 36);
                this.AddCommandButton(g, VIEW_W / 2 + 37, VIEW_H - 46 - 29, "OK", 1, 786434);
                int descX = 45;
                int descY = VIEW_H - 46 + 1;
                int[] desc = apdat_.DrawBox(g, descX, descY, VIEW_W - 90, 44, Graphics.GetColorOfRGB(234, 249, 255));
                if (this.select_ >= 0 && this.select_ < this.ary1_.Size())
                {
                    data.NouryokuData selected = (data.NouryokuData)this.ary1_.ElementAt(this.select_);
                    g.PushFont(8);
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(selected.name_, (float)(desc[0] + 3), (float)(desc[1] + 3));
                    TextLayout.Draw(g, selected.GetExcplain(), (float)(desc[0] + 3), (float)(desc[1] + 3 + 11), (float)(desc[2] - 6), 22f, AppData.COLOR_BLACK, 3, 1);
                    g.PopFont();
                }
            }
            else if (this.type_ == TYPE_EDIT_ITEM || this.type_ == 46)
            {
                string title = null;
                if (this.type_ == TYPE_EDIT_ITEM)
                {
                    title = "アイテムを選択してください";
                }
                if (this.type_ == 46)
                {
                    title = "どのアイテムを使いますか？";
                }
                this.DrawFullScreenTitle(g, title);
                int listTop = 34;
                int listX = (VIEW_W - 50 * this.numMaxViewW_) / 2;
                int spacing = 0;
                this.ScrollList(50, spacing, false, false);
                int extra = 0;
                int viewH = this.listViewH_;
                int linesNum = this.GetLinesNum();
                // The 50-pixel cells have no spacing, so the content height is lines * 50.
                int contentH = linesNum * 50;
                if (this.numElements_ > this.numMaxViewW_ * this.numMaxViewH_)
                {
                    apdat_.DrawVerticalScroll00(g, listX + 50 * this.numMaxViewW_ + 1, listTop, 8, viewH + extra, -this.touchScroll_, contentH, viewH);
                }
                g.ClipRect(0f, (float)listTop, (float)VIEW_W, (float)this.listViewH_, true);
                if (this.view_.CheckFirstTouch(17))
                {
                    surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(32));
                }
                else
                {
                    surface.GameView.AddTouch(g, 17, listX, listTop, this.view_.GetGameWidth(), viewH, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(1));
                }
                int cellW = 50;
                int cellH = 50;
                for (int i = 0; i < this.numElements_; i++)
                {
                    if (i / this.numMaxViewW_ < this.scrollValue_ - 1 || i / this.numMaxViewW_ > this.scrollValue_ + this.numMaxViewH_ + 1)
                    {
                        continue;
                    }
                    int x = listX + i % this.numMaxViewW_ * 50;
                    int y = listTop + i / this.numMaxViewW_ * 50 + this.touchScroll_;
                    if (i >= this.ary1_.Size())
                    {
                        continue;
                    }
                    data.StageItemData item = (data.StageItemData)this.ary1_.ElementAt(i);
                    bool usable = true;
                    if (this.type_ == TYPE_EDIT_ITEM)
                    {
                        usable = (item.type_ == 1);
                    }
                    if (this.type_ == 46)
                    {
                        usable = (item.type_ != 1);
                    }
                    int tag = 21;
                    // The cell's touch is added before its sprites are drawn, and it is added for
                    // unusable items as well.
                    this.AddScrollListTouch(g, x, y, cellW, cellH, listTop, viewH, i, tag, 131072);
                    if (!usable)
                    {
                        g.SetRenderMode(0, 128, 127);
                    }
                    apdat_.resCom_.seb[69].DrawFrame(g, (float)x, (float)y, apdat_.resCom_.img, 1, -1);
                    item.Draw(g, x + 2 + 6, y + 4 + 6, 100, true);
                    // The stock count is drawn with the multiplication prefix, anchored at the
                    // cell's lower right.
                    apdat_.DrawNumImage(g, 20, AppData.NUM_MUL, item.GetStock(), "", x + 46, y + 46, 0, 68);
                    if (!usable)
                    {
                        g.SetRenderMode(0, 255, 0);
                    }
                }
                g.PopClip();
                int descX = 45;
                int descY = VIEW_H - 46 + 1;
                int[] desc = apdat_.DrawBox(g, descX, descY, VIEW_W - 90, 44, Graphics.GetColorOfRGB(234, 249, 255));
                if (this.select_ >= 0 && this.select_ < this.ary1_.Size())
                {
                    data.StageItemData selected = (data.StageItemData)this.ary1_.ElementAt(this.select_);
                    g.PushFont(8);
                    g.SetColor(AppData.COLOR_BLUE);
                    g.DrawString(selected.name_, (float)(desc[0] + 3), (float)(desc[1] + 3));
                    TextLayout.Draw(g, selected.explain_, (float)(desc[0] + 3), (float)(desc[1] + 3 + 11), (float)(desc[2] - 6), 22f, AppData.COLOR_BLACK, 3, 1);
                    g.PopFont();
                }
            }
            else if (this.type_ == TYPE_NOURYOKU_SYUUTOKU)
            {
                int[] wnd = this.DrawFillWindow(g, "能力習得", 0, 0, 0);
                int frameW = 74;
                int frameH = 65;
                int learnerX = wnd[WNDRET_LEFT] + 24;
                int teacherX = wnd[WNDRET_WIDTH] - 24 - frameW;
                int frameY = wnd[WNDRET_TOP] + 26;
                int learnerCx = learnerX + frameW / 2;
                int teacherCx = teacherX + frameW / 2;
                // Both fighters stand 10 pixels above the bottom of their frames.
                int footY = frameY + frameH - 10;
                g.PushFont(10);
                g.SetColor(AppData.COLOR_WHITE);
                g.DrawString("覚えるファイター", (float)(learnerX + frameW / 2), (float)(frameY - 2), 66);
                g.PopFont();
                g.SetColor(255, 209, 25);
                g.DrawRect2((float)learnerX, (float)frameY, (float)frameW, (float)frameH);
                // Both frames are clipped to inside their border: the learner's with ClipRect and
                // the teacher's with PushClip, and each is undone by PopClip.
                g.ClipRect((float)(learnerX + 1), (float)(frameY + 1), (float)(frameW - 2), (float)(frameH - 2), true);
                // (105 - frameW) / 2 = 15 centres a 105-pixel-wide background in the 74-pixel
                // frame, and 19 pixels above the frame top are clipped off.
                apdat_.resCom_.seb[31].DrawFrame(g, (float)(learnerX - (105 - frameW) / 2), (float)(frameY - 19), apdat_.resCom_.img, 0, -1);
                g.PopClip();
                // The frames can be tapped only on page 0 or 3, so the fighters cannot be changed
                // while the animation runs.
                if (this.page_ == 0 || this.page_ == 3)
                {
                    surface.GameView.AddTouch(g, 32, learnerX, frameY, frameW, frameH, 131172);
                }
                if (this.human_ != null)
                {
                    this.human_.DrawHuman(g, learnerCx, footY, 4, 0);
                }
                g.PushFont(10);
                g.SetColor(AppData.COLOR_WHITE);
                g.DrawString("教えるファイター", (float)(teacherX + frameW / 2), (float)(frameY - 2), 66);
                g.PopFont();
                g.SetColor(255, 209, 25);
                g.DrawRect2((float)teacherX, (float)frameY, (float)frameW, (float)frameH);
                g.PushClip((float)(teacherX + 1), (float)(frameY + 1), (float)(frameW - 2), (float)(frameH - 2));
                apdat_.resCom_.seb[31].DrawFrame(g, (float)(teacherX - (105 - frameW) / 2), (float)(frameY - 19), apdat_.resCom_.img, 0, -1);
                g.PopClip();
                if (this.page_ == 0 || this.page_ == 3)
                {
                    surface.GameView.AddTouch(g, 32, teacherX, frameY, frameW, frameH, 131272);
                    apdat_.resCom_.DrawSeb(g, (float)(teacherX + frameW), (float)(frameY + frameH / 2), 0);
                }
                if (this.page_ == 0)
                {
                    if (this.human2_ != null)
                    {
                        this.human2_.DrawHuman(g, teacherCx, footY, 5, 0);
                    }
                }
                else if (this.page_ == 1)
                {
                    if (this.human2_ != null)
                    {
                        this.human2_.DrawHuman(g, teacherCx, footY, 5, 0);
                    }
                    // Each orb is an int[] whose second entry must fall to 0 before it is drawn.
                    // Its first entry is its frame: 0 to 19 it rises 20 pixels over the teacher
                    // with an effect, 20 to 35 it flies along a line to the learner with an arc on
                    // top, and after that an absorb effect plays at the learner.
                    for (int i = 0; i < this.ary2_.Size(); i++)
                    {
                        int[] orb = (int[])this.ary2_.ElementAt(i);
                        if (orb[1] > 0)
                        {
                            continue;
                        }
                        int fromX = teacherCx;
                        int fromY = footY - 16;
                        int toX = learnerCx;
                        int toY = footY - 16;
                        int orbFrame = orb[0];
                        fromY = kairo.unity.graph.Graph.Easing(fromY, fromY - 20, 16, orbFrame, 0);
                        if (orbFrame < 20)
                        {
                            if (orbFrame < apdat_.resBody_.seb[71].GetMaxFrame())
                            {
                                apdat_.resBody_.seb[71].DrawFrame(g, (float)fromX, (float)(footY - 16), apdat_.resBody_.img, orbFrame, -1);
                            }
                            apdat_.resCom_.seb[158].DrawFrame(g, (float)fromX, (float)fromY, apdat_.resCom_.img, 1, -1);
                        }
                        else if (orbFrame < 36)
                        {
                            // The flight is linear in 16 steps from the eased start height. For
                            // example, orbFrame 28 gives flyFrame 8, halfway, and
                            // GetParabolaValue(120, 16, 8) is subtracted from Y for the arc.
                            int flyFrame = orbFrame - 20;
                            float stepX = (float)(toX - fromX) / 16f;
                            float stepY = (float)(toY - fromY) / 16f;
                            float orbX = (float)fromX + stepX * (float)flyFrame;
                            float orbY = (float)fromY + stepY * (float)flyFrame;
                            float parabolaValue = AppData.GetParabolaValue(120f, 16, flyFrame);
                            apdat_.resCom_.seb[158].DrawFrame(g, orbX, orbY - parabolaValue, apdat_.resCom_.img, 1, -1);
                        }
                        else if (orbFrame < 36 + apdat_.resBody_.seb[71].GetMaxFrame())
                        {
                            // The absorb frame counts from 0 at orbFrame 36.
                            int index = orbFrame - 20 - 16;
                            apdat_.resBody_.seb[103].DrawFrame(g, (float)toX, (float)toY, apdat_.resBody_.img, index, -1);
                        }
                    }
                }
                else if (this.page_ == 2)
                {
                    // Page 2 fades the teacher and their speech bubble from 255 to 0 over 30
                    // frames, restoring the mode afterwards.
                    int alpha = kairo.unity.graph.Graph.Easing(255, 0, 30, this.frame_, 0);
                    g.SetRenderMode(1, alpha, 255 - alpha);
                    if (this.human2_ != null)
                    {
                        this.human2_.DrawHuman(g, teacherCx, footY, 5, 0);
                        apdat_.DrawFukidashi(g, teacherCx, footY - this.human2_.GetCharacter().height_, 7);
                    }
                    g.SetRenderMode(0, 255, 0);
                }
                apdat_.resInterface_.seb[21].DrawFrame(g, (float)(wnd[WNDRET_LEFT] + wnd[WNDRET_WIDTH] / 2), (float)(frameY + frameH / 2), apdat_.resInterface_.img, 0, -1);
                // The caption follows page_: on page 0 it asks for a teacher, or once one is set
                // warns that "the teacher fighter will leave" and asks for confirmation; pages 1
                // and 2 say learning is in progress; any later page says the new ability was
                // learned.
                string text = null;
                if (this.page_ == 0)
                {
                    if (this.human2_ == null)
                    {
                        text = "能力を教えるファイターを\n選択してください";
                    }
                    else
                    {
                        text = "教えるファイターはいなくなります。\n能力を覚えますか？";
                    }
                }
                else if (this.page_ == 1 || this.page_ == 2)
                {
                    text = "能力習得中・・・";
                }
                else
                {
                    text = "新しい能力を覚えた！！";
                }
                g.PushFont(10);
                if (text != null)
                {
                    TextLayout.Draw(g, text, (float)(wnd[WNDRET_LEFT] + 6), (float)(frameY + frameH + 10), (float)(wnd[WNDRET_WIDTH] - 12), 24f, AppData.COLOR_WHITE, 2, 34);
                }
                g.PopFont();
                // The total cost is the sum of money_ over ary1_; a null ary1_ gives 0.
                int total = 0;
                if (this.ary1_ != null)
                {
                    for (int i = 0; i < this.ary1_.Size(); i++)
                    {
                        data.NouryokuData nouryokuData = (data.NouryokuData)this.ary1_.ElementAt(i);
                        total += nouryokuData.money_;
                    }
                }
                // The total panel's size comes from the frame sprite's bounding rectangle, and it
                // is centred in the window.
                int sumW = apdat_.resInterface_.seb[70].GetBoundingRect()[2];
                int sumH = apdat_.resInterface_.seb[70].GetBoundingRect()[3];
                int sumX = wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - sumW) / 2;
                int sumY = wnd[WNDRET_TOP] + 127;
                apdat_.resInterface_.seb[70].DrawFrame(g, (float)sumX, (float)sumY, apdat_.resInterface_.img, 0, -1);
                g.PushFont(10);
                g.SetColor(AppData.COLOR_WHITE);
                g.DrawString("合計金額", (float)(sumX + 9), (float)(sumY + sumH / 2), 32);
                g.PopFont();
                int moneyColor = 21;
                if (apdat_.GetMoney() < total)
                {
                    moneyColor = 22;
                }
                apdat_.DrawNumMoneyImage(g, moneyColor, "", total, "", sumX + sumW - 9, sumY + sumH / 2, 0, 36);
                // The OK button shows only on page 0 with a teacher chosen; its enable argument
                // repeats that condition, so it is always true when drawn.
                if (this.human2_ != null && this.page_ == 0)
                {
                    this.AddCommandButtonOK(g, VIEW_X + (VIEW_W - 120) / 2, wnd[WNDRET_BOTTOM] - 37, this.human2_ != null && this.page_ == 0, 131372);
                }
            }
            else if (this.type_ == TYPE_TAKARABAKO_LIST)
            {
                this.DrawFullScreenTitle(g, "宝箱一覧");
                AppData.DrawString(g, "時間がたつと宝箱がなくなるよ", (float)(VIEW_W / 2), 35f, AppData.COLOR_BLACK, 2, 8);
                int listTop = TAKARABAKO_LIST_TOP;
                // Cells step 56 pixels but are 42 wide, so n columns span 56 * n - 14. For
                // example, 4 columns span 210 and listX = (VIEW_W - 210) / 2.
                int listX = (VIEW_W - (56 * this.numMaxViewW_ - 14)) / 2;
                int spacing = 14;
                this.ScrollList(54, spacing, false, false);
                int extra = 0;
                int viewH = this.listViewH_;
                int linesNum = this.GetLinesNum();
                int contentH = linesNum * 68 - spacing;
                if (this.numElements_ > this.numMaxViewW_ * this.numMaxViewH_)
                {
                    apdat_.DrawVerticalScroll00(g, listX + 56 * this.numMaxViewW_ + 1 - 11, listTop, 8, viewH + extra, -this.touchScroll_, contentH, viewH);
                }
                g.ClipRect(0f, (float)listTop, (float)VIEW_W, (float)this.listViewH_, true);
                if (this.view_.CheckFirstTouch(17))
                {
                    surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(32));
                }
                else
                {
                    surface.GameView.AddTouch(g, 17, listX, listTop, this.view_.GetGameWidth(), viewH, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(1));
                }
                int cellW = 42;
                int cellH = 54;
                // int.MaxValue marks "the selected chest was not drawn this frame". Only the loop
                // reaching the selected cell sets these, so a culled selection gets no button.
                int selectedX = int.MaxValue;
                int selectedY = int.MaxValue;
                for (int i = 0; i < this.numElements_; i++)
                {
                    if (i / this.numMaxViewW_ < this.scrollValue_ - 1 || i / this.numMaxViewW_ > this.scrollValue_ + this.numMaxViewH_ + 1)
                    {
                        continue;
                    }
                    int x = listX + i % this.numMaxViewW_ * 56;
                    int y = listTop + i / this.numMaxViewW_ * 68 + this.touchScroll_;
                    if (i >= this.ary1_.Size())
                    {
                        continue;
                    }
                    game.Takarabako takarabako = (game.Takarabako)this.ary1_.ElementAt(i);
                    apdat_.resInterface_.seb[72].DrawFrame(g, (float)x, (float)y, apdat_.resInterface_.img, 0, -1);
                    this.AddScrollListTouch(g, x, y, cellW, cellH, listTop, viewH, i, 21, 131072);
                    if (this.select_ == i)
                    {
                        selectedX = x;
                        selectedY = y;
                    }
                    // A video chest shows a ticket sprite above and its own chest frame below.
                    if (takarabako.type_ == 2)
                    {
                        apdat_.resCom_.seb[17].DrawFrame(g, (float)(x + cellW / 2), (float)(y + 2), apdat_.resCom_.img, 1, -1);
                        apdat_.resCom_.seb[159].DrawFrame(g, (float)(x + cellW / 2), (float)(y + cellH - 5), apdat_.resCom_.img, 30, -1);
                    }
                    else if (takarabako.type_ == 0)
                    {
                        apdat_.resCom_.seb[159].DrawFrame(g, (float)(x + cellW / 2), (float)(y + cellH - 5), apdat_.resCom_.img, 18, -1);
                        // Everything below y + cellH - 21 is clipped off, so only the upper part
                        // of the figure drawn 8 pixels below that line shows, rising out of the
                        // chest.
                        g.ClipRect(0f, 0f, (float)VIEW_W, (float)(y + cellH - 6 - 15), true);
                        apdat_.resCom_.seb[162].DrawFrame(g, (float)(x + cellW / 2), (float)(y + cellH - 6 - 15 + 8), apdat_.resCom_.img, 0, -1);
                        g.PopClip();
                    }
                    else
                    {
                        data.StageItemData item = takarabako.GetStageItemData();
                        if (item.type_ == 2)
                        {
                            apdat_.resCom_.seb[159].DrawFrame(g, (float)(x + cellW / 2), (float)(y + cellH - 5), apdat_.resCom_.img, 19, -1);
                            g.ClipRect((float)x, 0f, (float)cellW, (float)(y + cellH - 6 - 15), true);
                            item.Draw(g, x + (cellW - 32) / 2, y + cellH - 6 - 15 + 8 - 25, 100, false);
                            g.PopClip();
                        }
                        else if (item.type_ == 3)
                        {
                            apdat_.resCom_.seb[159].DrawFrame(g, (float)(x + cellW / 2), (float)(y + cellH - 5), apdat_.resCom_.img, 20, -1);
                            g.ClipRect((float)x, 0f, (float)cellW, (float)(y + cellH - 6 - 15), true);
                            item.Draw(g, x + (cellW - 32) / 2, y + cellH - 6 - 15 + 8 - 25, 100, false);
                            g.PopClip();
                        }
                    }
                    if (takarabako.type_ != 2)
                    {
                        // The remaining time is right-aligned at the cell's lower right, with a
                        // clock sprite placed 16 pixels left of it; the ticket cost is centred at
                        // the top.
                        int timeX = apdat_.DrawTimeImage(g, takarabako.second_, x + cellW, y + cellH - 5, 68, 39);
                        apdat_.resCom_.seb[29].DrawFrame(g, (float)(timeX - 16), (float)(y + cellH - 15), apdat_.resCom_.img, 0, -1);
                        apdat_.DrawNumTicketImage(g, 20, "", takarabako.GetTicket(), "", x + cellW / 2, y + 2, 0, 2);
                        // On a bonus day, every other ten-tick phase draws a rank badge over the
                        // cell's top left. A fighter chest uses frame star_ - 5, so star 7 gives
                        // frame 2; a skill or ability chest uses its data's star_, so star 3 gives
                        // frame 3.
                        if (apdat_.IsBonusDayTakarabakoRank() && this.update_ / 10 % 2 == 1)
                        {
                            if (takarabako.type_ == 0)
                            {
                                int rankFrame = 2 + takarabako.GetCharacter().star_ - 7;
                                apdat_.resCom_.seb[32].DrawFrame(g, (float)(x + 1), (float)(y + 2), apdat_.resCom_.img, rankFrame, -1);
                            }
                            else
                            {
                                data.StageItemData rankItem = takarabako.GetStageItemData();
                                if (rankItem.type_ == 2)
                                {
                                    int rankFrame = 1 + apdat_.attackMotionData_[rankItem.skill_].star_ - 1;
                                    apdat_.resCom_.seb[32].DrawFrame(g, (float)(x + 1), (float)(y + 2), apdat_.resCom_.img, rankFrame, -1);
                                }
                                else if (rankItem.type_ == 3)
                                {
                                    int rankFrame = 1 + apdat_.nouryokuData_[rankItem.nouryoku_].star_ - 1;
                                    apdat_.resCom_.seb[32].DrawFrame(g, (float)(x + 1), (float)(y + 2), apdat_.resCom_.img, rankFrame, -1);
                                }
                            }
                        }
                    }
                    // New chests blink a badge on the opposite phase from the rank badge.
                    if (takarabako.new_ && this.update_ / 10 % 2 == 0)
                    {
                        apdat_.resCom_.seb[45].DrawFrame(g, (float)x, (float)y, apdat_.resCom_.img, 0, -1);
                    }
                }
                g.PopClip();
                // Button placement for the selected chest: if the cell's top is above the list but
                // part of it shows, the button is pinned 30 above the list top; if there is room
                // below the cell inside the view, it goes under the cell; otherwise above it. A
                // cell fully above the list gets no button.
                if (selectedX != int.MaxValue)
                {
                    // The label is "開ける" (open), or "動画を見る" (watch video) for a video chest.
                    string label = "開ける";
                    game.Takarabako selectedBox = (game.Takarabako)this.ary1_.ElementAt(this.select_);
                    if (selectedBox.type_ == 2)
                    {
                        label = "動画を見る";
                    }
                    if (selectedY < listTop)
                    {
                        if (selectedY + cellH >= listTop)
                        {
                            this.AddCommandButtonSmallCenter(g, selectedX + cellW / 2, listTop - 30, label, 786532, true, 4);
                        }
                    }
                    else if (selectedY + cellH + 30 < listTop + this.listViewH_)
                    {
                        this.AddCommandButtonSmallCenter(g, selectedX + cellW / 2, selectedY + cellH, label, 786532, true, 4);
                    }
                    else
                    {
                        this.AddCommandButtonSmallCenter(g, selectedX + cellW / 2, selectedY - 30, label, 786532, true, 4);
                    }
                }
                int descX = 45;
                int descY = VIEW_H - 46 + 1;
                int[] desc = apdat_.DrawBox(g, descX, descY, VIEW_W - 90, 44, Graphics.GetColorOfRGB(234, 249, 255));
                // The description hides a chest's contents behind ？ marks, naming only the kind:
                // video ticket, skill scroll, ability, or fighter.
                if (this.select_ >= 0 && this.select_ < this.ary1_.Size())
                {
                    game.Takarabako selected = (game.Takarabako)this.ary1_.ElementAt(this.select_);
                    if (selected.type_ == 2)
                    {
                        g.PushFont(8);
                        g.SetColor(AppData.COLOR_BLUE);
                        g.DrawString("チケットをGETする", (float)(desc[0] + 3), (float)(desc[1] + 3), 1);
                        TextLayout.Draw(g, "無料動画を見てチケットをGET!!", (float)(desc[0] + 3), (float)(desc[1] + 3 + 11), (float)(desc[2] - 6), 22f, AppData.COLOR_BLACK, 3, 1);
                        g.PopFont();
                    }
                    else if (selected.type_ == 1)
                    {
                        data.StageItemData item = selected.GetStageItemData();
                        g.PushFont(8);
                        if (item.type_ == 2)
                        {
                            g.SetColor(AppData.COLOR_BLUE);
                            g.DrawString("スキル？？？？？の巻物", (float)(desc[0] + 3), (float)(desc[1] + 3), 1);
                            TextLayout.Draw(g, "ファイターに使うと新しいスキルを覚えます", (float)(desc[0] + 3), (float)(desc[1] + 3 + 11), (float)(desc[2] - 6), 22f, AppData.COLOR_BLACK, 3, 1);
                        }
                        if (item.type_ == 3)
                        {
                            g.SetColor(AppData.COLOR_BLUE);
                            AppData.DrawString(g, "能力？？？？？の心得", (float)(desc[0] + 3), (float)(desc[1] + 3), AppData.COLOR_BLACK, 1, 8);
                            TextLayout.Draw(g, "ファイターに使うと新しい能力覚えます", (float)(desc[0] + 3), (float)(desc[1] + 3 + 11), (float)(desc[2] - 6), 22f, AppData.COLOR_BLACK, 3, 1);
                        }
                        g.PopFont();
                    }
                    else
                    {
                        g.PushFont(8);
                        g.SetColor(AppData.COLOR_BLUE);
                        g.DrawString("ファイター？？？？？", (float)(desc[0] + 3), (float)(desc[1] + 3), 1);
                        TextLayout.Draw(g, "新しいファイターを手に入れることができます", (float)(desc[0] + 3), (float)(desc[1] + 3 + 11), (float)(desc[2] - 6), 22f, AppData.COLOR_BLACK, 3, 1);
                        g.PopFont();
                    }
                }
            }
            else if (this.type_ == 44)
            {
                this.DrawFullScreenTitle(g, "修行");
                int listTop = SYUGYOU_LIST_TOP;
                int listX = (VIEW_W - 200 * this.numMaxViewW_) / 2;
                int spacing = 3;
                // Rows are 59 high with 3 spacing, so each line takes 62 pixels.
                this.ScrollList(59, spacing, false, false);
                int extra = 0;
                int viewH = this.listViewH_;
                int linesNum = this.GetLinesNum();
                int contentH = linesNum * 62 - spacing;
                if (this.numElements_ > this.numMaxViewW_ * this.numMaxViewH_)
                {
                    apdat_.DrawVerticalScroll00(g, listX + 200 * this.numMaxViewW_ + 1, listTop, 8, viewH + extra, -this.touchScroll_, contentH, viewH);
                }
                g.ClipRect(0f, (float)listTop, (float)VIEW_W, (float)this.listViewH_, true);
                if (this.view_.CheckFirstTouch(17))
                {
                    surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(32));
                }
                else
                {
                    surface.GameView.AddTouch(g, 17, listX, listTop, this.view_.GetGameWidth(), viewH, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(1));
                }
                for (int i = 0; i < this.numElements_; i++)
                {
                    if (i / this.numMaxViewW_ < this.scrollValue_ - 1 || i / this.numMaxViewW_ > this.scrollValue_ + this.numMaxViewH_ + 1)
                    {
                        continue;
                    }
                    int x = listX + i % this.numMaxViewW_ * 200;
                    int y = listTop + i / this.numMaxViewW_ * 62 + this.touchScroll_;
                    if (i >= this.ary1_.Size())
                    {
                        continue;
                    }
                    game.Syugyou syugyou = (game.Syugyou)this.ary1_.ElementAt(i);
                    if (!syugyou.enable_)
                    {
                        int[] box = AppData.DrawMenuBox(g, x, y, 200, 59, false, false);
                        AppData.DrawStringShadow(g, "修行BOXを追加する", (float)(box[0] + 12), (float)(box[1] + box[3] / 2), AppData.COLOR_WHITE, AppData.COLOR_BLACK, 33);
                        int ticketColor = 20;
                        if (apdat_.GetMedal() < syugyou.GetOpenCost())
                        {
                            ticketColor = 22;
                        }
                        apdat_.DrawNumTicketImage(g, ticketColor, "", syugyou.GetOpenCost(), "", box[0] + box[2] - 12, box[1] + box[3] / 2, 0, 36);
                    }
                    else if (syugyou.mapgroup_ == null)
                    {
                        AppData.DrawMenuBox(g, x, y, 200, 59, false, false);
                        AppData.DrawStringShadow(g, "修行に行く", (float)(x + 100), (float)(y + 29), AppData.COLOR_WHITE, AppData.COLOR_BLACK, 34);
                    }
                    else
                    {
                        syugyou.Draw(g, x, y, 200, 59, false);
                    }
                    // Every cell is touchable in all three states.
                    this.AddScrollListTouch(g, x, y, 200, 59, listTop, viewH, i, 5, 131072);
                }
                g.PopClip();
            }
            else if (this.type_ == TYPE_ITEM_SHOP)
            {
                this.DrawFullScreenTitle(g, "アイテムショップ");
                // The research point balance is shown right-aligned at the top right.
                apdat_.DrawNumResearchPointImage(g, 21, "", apdat_.GetResearchPoint(), "", VIEW_W - 2, 17, 0, 4);
                int listTop = ITEMSHOP_LIST_TOP;
                int listX = (VIEW_W - 200) / 2;
                int spacing = 4;
                this.ScrollList(38, spacing, false, false);
                string[] tabs = new string[]
                {
                    "通常",
                    "ﾁｹｯﾄ"
                };
                int tabStep = 88;
                for (int tab = 0; tab < tabs.Length; tab++)
                {
                    // The tabs are centred as a group of width tabStep * (n - 1) + 58. For
                    // example, 2 tabs span 146, so the first is at (VIEW_W - 146) / 2 and the
                    // second 88 pixels to its right.
                    int tabX = (VIEW_W - (tabStep * (tabs.Length - 1) + 58)) / 2 + tabStep * tab;
                    int tabY = listTop - 28 - 5;
                    int backDark = 1;
                    int col = AppData.COLOR_BLACK;
                    int colBold = AppData.COLOR_WHITE;
                    // The open tab uses the light background frame 0 with white text; the others
                    // use frame 1.
                    if (this.page_ == tab)
                    {
                        backDark = 0;
                        col = Graphics.GetColorOfRGB(255, 255, 255);
                        colBold = Graphics.GetColorOfRGB(132, 50, 0);
                    }
                    apdat_.resInterface_.seb[45].DrawFrame(g, (float)tabX, (float)tabY, apdat_.resInterface_.img, backDark, -1);
                    AppData.DrawStringBold(g, tabs[tab], (float)(tabX + 29), (float)(tabY + 14), colBold, col, 34, 10);
                    // A tab gets a new badge if any of its items still has purchaseNew_ set; the
                    // scan stops at the first one.
                    Vector items = (Vector)this.ary2_.ElementAt(tab);
                    bool hasNew = false;
                    for (int k = 0; k < items.Size(); k++)
                    {
                        data.StageItemData item = (data.StageItemData)items.ElementAt(k);
                        if (item.purchaseNew_)
                        {
                            hasNew = true;
                            break;
                        }
                    }
                    if (hasNew)
                    {
                        apdat_.resCom_.seb[85].DrawFrame(g, (float)(tabX - 1), (float)(tabY + 1), apdat_.resCom_.img, 0, -1);
                    }
                    if (this.value2_ != 1)
                    {
                        // 1114112 | tab puts the tab index in the tag's low bits, with wide
                        // margins so the small tab is easy to hit.
                        surface.GameView.AddTouch(g, 33, tabX, tabY, 58, 28, 1114112 | tab, kairo.unity.surface.TouchOption.Create().Margin(10, 10, 20, 10));
                    }
                    // The number of items in the tab is drawn at its top right.
                    apdat_.DrawNumImage(g, 8, "", items.Size(), "", tabX + 58 - 1, tabY + 1, 0, 4);
                }
                // Frame 2 of the tab sprite and the stretched strip below it draw the bar the tabs
                // sit on.
                apdat_.resInterface_.seb[45].DrawFrame(g, 0f, (float)(listTop - 5 - 4), apdat_.resInterface_.img, 2, -1);
                apdat_.DrawSebScale(g, 0, listTop - 5, apdat_.resInterface_.seb[55], 0, 240, -1);
                int extra = 0;
                int viewH = this.listViewH_;
                int linesNum = this.GetLinesNum();
                // Rows are 38 high with 4 spacing, so each line takes 42 pixels.
                int contentH = linesNum * 42 - spacing;
                if (this.numElements_ > this.numMaxViewW_ * this.numMaxViewH_)
                {
                    apdat_.DrawVerticalScroll00(g, listX + 200 + 1, listTop, 8, viewH + extra, -this.touchScroll_, contentH, viewH);
                }
                g.ClipRect(0f, (float)listTop, (float)VIEW_W, (float)this.listViewH_, true);
                if (this.value2_ != 1)
                {
                    if (this.view_.CheckFirstTouch(17))
                    {
                        surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(32));
                    }
                    else
                    {
                        surface.GameView.AddTouch(g, 17, listX, listTop, 200, viewH, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(1));
                    }
                }
                for (int i = 0; i < this.numElements_; i++)
                {
                    int x = listX + i % this.numMaxViewW_ * 200;
                    int y = listTop + i / this.numMaxViewW_ * 42 + this.touchScroll_;
                    if (i / this.numMaxViewW_ < this.scrollValue_ - 1 || i / this.numMaxViewW_ > this.scrollValue_ + this.numMaxViewH_ + 1)
                    {
                        continue;
                    }
                    if (i >= this.ary1_.Size())
                    {
                        continue;
                    }
                    data.StageItemData item = (data.StageItemData)this.ary1_.ElementAt(i);
                    // An icon square on the left and an info panel 162 wide on its right,
                    // overlapping by one pixel so their borders meet.
                    int[] iconBox = AppData.FillRect3(g, x, y, 38f, 38f, AppData.COLOR_BLUE, AppData.COLOR_AQUA, AppData.COLOR_WHITE);
                    int[] infoBox = AppData.FillRect2(g, x + 38 - 1, y, 162f, 38f, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                    item.Draw(g, iconBox[0] + 4, iconBox[1] + 4, 100, true);
                    g.PushFont(10);
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(item.name_, (float)(infoBox[0] + 8), (float)(infoBox[1] + 6));
                    g.DrawString("価格", (float)(infoBox[0] + 8), (float)(infoBox[1] + 6 + 16));
                    // purchaseType_ 0 is paid with money; any other value is paid in medals, drawn
                    // with the ticket image and checked against GetMedal.
                    if (item.purchaseType_ == 0)
                    {
                        int moneyColor = 21;
                        if (apdat_.GetMoney() < item.price_)
                        {
                            moneyColor = 22;
                        }
                        apdat_.DrawNumMoneyImage(g, moneyColor, "", item.price_, "", infoBox[0] + infoBox[2] - 8, infoBox[1] + 6 + 16, 0, 4);
                    }
                    else
                    {
                        int ticketColor = 20;
                        if (apdat_.GetMedal() < item.price_)
                        {
                            ticketColor = 22;
                        }
                        apdat_.DrawNumTicketImage(g, ticketColor, "", item.price_, "", infoBox[0] + infoBox[2] - 8, infoBox[1] + 6 + 16, 0, 4);
                    }
                    // The stock held is shown for every item type except 7.
                    if (item.type_ != 7)
                    {
                        g.SetColor(AppData.COLOR_BLUE);
                        string stock = StringUtil.Replace("所持:<0>ｺ", java.lang.JString.ValueOf(item.GetStock()));
                        g.DrawString(stock, (float)(infoBox[0] + infoBox[2] - 8), (float)(infoBox[1] + 6), 4);
                    }
                    // New items blink at draw_ / 10 % 2, a ten-tick phase.
                    if (item.purchaseNew_ && this.draw_ / 10 % 2 == 0)
                    {
                        apdat_.resCom_.seb[45].DrawFrame(g, (float)x, (float)y, apdat_.resCom_.img, 0, -1);
                    }
                    if (this.value2_ != 1)
                    {
                        this.AddScrollListTouch(g, x, y, 200, 38, listTop, viewH, i, 21);
                    }
                    g.PopFont();
                }
                g.PopClip();
                int descX = 45;
                int descY = VIEW_H - 46 + 1;
                int[] desc = apdat_.DrawBox(g, descX, descY, VIEW_W - 90, 44, Graphics.GetColorOfRGB(234, 249, 255));
                if (this.select_ >= 0 && this.select_ < this.ary1_.Size())
                {
                    data.StageItemData selected = (data.StageItemData)this.ary1_.ElementAt(this.select_);
                    g.PushFont(8);
                    g.SetColor(AppData.COLOR_BLUE);
                    g.DrawString(selected.name_, (float)(desc[0] + 3), (float)(desc[1] + 3));
                    TextLayout.Draw(g, selected.explain_, (float)(desc[0] + 3), (float)(desc[1] + 3 + 11), (float)(desc[2] - 6), 22f, AppData.COLOR_BLACK, 3, 1);
                    g.PopFont();
                }
                else
                {
                    // With nothing selected, a hint is shown: below item shop level 5 it suggests
                    // raising the school store's level to get more stock; from level 5 it is a
                    // greeting.
                    apdat_.resCom_.seb[57].DrawFrame(g, (float)(desc[0] + 10), (float)(desc[1] + desc[3] - 8), apdat_.resCom_.img, 0, -1);
                    if (apdat_.GetItemShopLevel() < 5)
                    {
                        g.PushFont(8);
                        g.SetColor(AppData.COLOR_BLUE);
                        TextLayout.Draw(g, "学園の売店のレベルをあげると\n品ぞろえが増えるよ", (float)(desc[0] + 3 + 4), (float)(desc[1] + 3), (float)(desc[2] - 6), (float)(desc[3] - 6), AppData.COLOR_BLACK, 3, 34);
                        g.PopFont();
                    }
                    else
                    {
                        g.PushFont(8);
                        g.SetColor(AppData.COLOR_BLUE);
                        TextLayout.Draw(g, "いらっしゃいませ", (float)(desc[0] + 3 + 4), (float)(desc[1] + 3), (float)(desc[2] - 6), (float)(desc[3] - 6), AppData.COLOR_BLACK, 3, 34);
                        g.PopFont();
                    }
                }
                // Purchase message: the box slides up 10 pixels and fades in from 32 to 255 over
                // 10 frames. The mode is changed only while alpha is below 255, so the final state
                // draws normally. The prompt and the touch are added only from frame 10.
                if (this.value2_ == 1)
                {
                    int offsetY = kairo.unity.graph.Graph.Easing(10, 0, 10, this.frame_, 80);
                    int alpha = kairo.unity.graph.Graph.Easing(32, 255, 10, this.frame_, 80);
                    // The bought item is read at select_, so select_ must still point at it while
                    // the message shows.
                    data.StageItemData bought = (data.StageItemData)this.ary1_.ElementAt(this.select_);
                    if (alpha != 255)
                    {
                        g.SetRenderMode(1, alpha, 255 - alpha);
                    }
                    int[] msgBox = AppData.FillRect3(g, (VIEW_W - 200) / 2, offsetY + (VIEW_H - 50) / 2, 202f, 52f, Graphics.GetColorOfRGB(0, 159, 189), Graphics.GetColorOfRGB(255, 255, 255), Graphics.GetColorOfRGB(34, 31, 100));
                    g.SetColor(AppData.COLOR_WHITE);
                    string msg = StringUtil.Replace(LT("<0>を購入しました"), bought.name_);
                    g.DrawString(msg, (float)(msgBox[0] + msgBox[2] / 2), (float)(msgBox[1] + msgBox[3] / 2), 34);
                    if (alpha != 255)
                    {
                        g.SetRenderMode(0, 255, 0);
                    }
                    if (this.frame_ >= 10)
                    {
                        apdat_.resCom_.seb[8].Draw(g, (float)(msgBox[0] + msgBox[2] - 10), (float)(msgBox[1] + msgBox[3] - 10), apdat_.resCom_.img, -1);
                        surface.GameView.AddTouch(2);
                    }
                }
            }
            else if (this.type_ == 49)
            {
                if (!apdat_.IsTopForm(this))
                {
                    return;
                }
                int bandH = 140;
                int textH = 36;
                g.SetRenderMode(1, 192, 63);
                // A 140-pixel band centred vertically and overhanging the screen by 3 pixels on
                // each side, blended at about 75 percent.
                int[] band = AppData.FillRect3(g, -3f, (VIEW_H - bandH) / 2, VIEW_W + 6, bandH, Graphics.GetColorOfRGB(115, 165, 195), AppData.COLOR_WHITE, Graphics.GetColorOfRGB(230, 100, 171));
                g.SetRenderMode(0, 255, 0);
                // A white strip 36 high, 96 pixels below the band's top, holds the message.
                int[] textBox = AppData.FillRect(g, 0f, band[1] + 96, VIEW_W, textH, AppData.COLOR_WHITE);
                int picH = 59;
                int picW = 160;
                int[] pic = AppData.DrawRect(g, band[0] + (band[2] - picW) / 2, band[1] + 30, picW - 1, picH - 1, Graphics.GetColorOfRGB(255, 209, 25));
                // The picture is clipped to inside its 1-pixel border, then the item is drawn over
                // it with its name above.
                g.ClipRect((float)(pic[0] + 1), (float)(pic[1] + 1), (float)(pic[2] - 1), (float)(pic[3] - 1), true);
                apdat_.resCom_.seb[0].DrawFrame(g, (float)(band[0] + (band[2] - 240) / 2 + 10), (float)(band[1] + 30), apdat_.resCom_.img, 0, -1);
                g.PopClip();
                apdat_.stageItemData_[this.value1_].Draw(g, band[0] + (band[2] - 32) / 2, band[1] + 40, 100, true);
                apdat_.DrawSebScale2(g, (float)(band[0] + band[2] / 2 - 48), (float)(band[1] + 84), apdat_.resCom_.seb[64], 0, 100, null, null);
                apdat_.DrawSebScale2(g, (float)(band[0] + band[2] / 2 + 48), (float)(band[1] + 84), apdat_.resCom_.seb[64], 1, 100, null, null);
                g.SetColor(AppData.COLOR_WHITE);
                g.PushFont(10);
                g.DrawString(apdat_.stageItemData_[this.value1_].name_, (float)(band[0] + band[2] / 2), (float)(band[1] + 18), 2);
                g.PopFont();
                // The looping sprite above the band and four sparkles round the picture play
                // frame_ modulo their frame counts; some sparkles are offset by 3 or 6 frames so
                // they do not all change at once.
                int frameIndex = this.frame_ % apdat_.resCom_.seb[111].GetMaxFrame();
                apdat_.resCom_.seb[111].DrawFrame(g, (float)(band[0] + band[2] / 2), (float)(band[1] - 8), apdat_.resCom_.img, frameIndex, -1);
                frameIndex = this.frame_ % apdat_.resCom_.seb[167].GetMaxFrame();
                apdat_.resCom_.seb[167].DrawFrame(g, (float)(pic[0] - 22), (float)(pic[1] - 8), apdat_.resCom_.img, frameIndex, -1);
                frameIndex = (this.frame_ + 3) % apdat_.resCom_.seb[167].GetMaxFrame();
                apdat_.resCom_.seb[167].DrawFrame(g, (float)(pic[0] - 10), (float)(pic[1] + pic[3] + 4), apdat_.resCom_.img, frameIndex, -1);
                frameIndex = (this.frame_ + 6) % apdat_.resCom_.seb[167].GetMaxFrame();
                apdat_.resCom_.seb[167].DrawFrame(g, (float)(pic[0] + pic[2] + 12), (float)(pic[1] - 16), apdat_.resCom_.img, frameIndex, -1);
                frameIndex = (this.frame_ + 6) % apdat_.resCom_.seb[167].GetMaxFrame();
                apdat_.resCom_.seb[167].DrawFrame(g, (float)(pic[0] + pic[2] + 22), (float)(pic[1] + pic[3] - 4), apdat_.resCom_.img, frameIndex, -1);
                // The burst plays once, starting at frame 10, and stops when its frames run out.
                if (this.frame_ >= 10)
                {
                    int effectFrame = this.frame_ - 10;
                    if (effectFrame < apdat_.resCom_.seb[59].GetMaxFrame())
                    {
                        apdat_.resCom_.seb[59].DrawFrame(g, (float)(band[0] + band[2] / 2), (float)(band[1] + 50 + 5), apdat_.resCom_.img, effectFrame, -1);
                    }
                }
                if (this.frame_ >= 10)
                {
                    // The message is revealed by a clip that grows one pixel per frame from frame
                    // 10, up to the strip's height; with a 36-pixel strip it is fully shown at
                    // frame 46.
                    int clipH = this.frame_ - 10;
                    if (clipH >= textBox[3])
                    {
                        clipH = textBox[3];
                    }
                    g.ClipRect((float)textBox[0], (float)textBox[1], (float)textBox[2], (float)clipH, true);
                    string msg = StringUtil.Replace(LT("<0>個手に入れました!!"), java.lang.JString.ValueOf(this.value2_));
                    g.PushFont(10);
                    TextLayout.Draw(g, msg, (float)textBox[0], (float)textBox[1], (float)textBox[2], (float)textBox[3], AppData.COLOR_BLACK, 0, 34);
                    g.PopFont();
                    g.PopClip();
                }
                // The prompt and the touch appear from frame 40.
                if (this.frame_ >= 40)
                {
                    apdat_.resCom_.seb[8].Draw(g, (float)(textBox[0] + textBox[2] - 5), (float)(textBox[1] + textBox[3] - 5), apdat_.resCom_.img, -1);
                    surface.GameView.AddTouch(2);
                }
            }
            else if (this.type_ == 50)
            {
                int[] wnd = this.DrawWindow(g, (VIEW_W - 200) / 2, (VIEW_H - 46 - 150 - 25) / 2 + 20, 200, 150, null, 10, 84, 10, 0, WNDFLAG_BOX, 0, -1);
                apdat_.DrawTitleBar01(g, VIEW_W / 2, wnd[WNDRET_TOP] - 15, "報告");
                int picW = 180;
                int picH = 59;
                int picX = wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - picW) / 2;
                int picY = wnd[WNDRET_TOP] + 20;
                g.SetColor(93, 0, 149);
                g.DrawRect2((float)picX, (float)picY, (float)picW, (float)picH);
                g.ClipRect((float)(picX + 1), (float)(picY + 1), (float)(picW - 2), (float)(picH - 2), true);
                apdat_.resCom_.seb[0].DrawFrame(g, (float)picX, (float)picY, apdat_.resCom_.img, 0, -1);
                g.PopClip();
                int bodySeb = 4;
                int bodyFrame = 0;
                if (this.frame_ >= 40)
                {
                    // The motion id is the second entry of the first row from
                    // GetAttackMotionArray(false).
                    int motionId = this.human_.GetCharacter().GetAttackMotionArray(false)[0][1];
                    bodySeb = apdat_.attackMotionData_[motionId].seb_;
                    bodyFrame = apdat_.resBody_.seb[bodySeb].GetMaxFrame() - 1;
                }
                this.human_.DrawHuman(g, picX + picW / 2, picY + 54, bodySeb, bodyFrame);
                if (this.frame_ >= 60)
                {
                    apdat_.DrawFukidashi(g, picX + picW / 2, picY + 54 - this.human_.GetCharacter().height_, 6);
                }
                int centerX = wnd[WNDRET_LEFT] + wnd[WNDRET_WIDTH] / 2;
                int centerY = picY + 12;
                int frame = this.frame_;
                // The spiral lasts 40 frames: alpha eases from 255 to 0 and the radius from 100 to
                // 10. Eight icons stand 45 degrees apart and turn 10 degrees per frame. For
                // example, at frame 9 the first icon is at 90 degrees, straight below the centre,
                // since screen Y grows downward. The 16-pixel offsets centre the 32-pixel icon.
                int alpha = kairo.unity.graph.Graph.Easing(255, 0, 40, frame, 0);
                if (alpha > 0)
                {
                    int radius = kairo.unity.graph.Graph.Easing(100, 10, 40, frame, 0);
                    float angleStep = 45f;
                    g.SetRenderMode(1, alpha, 255 - alpha);
                    for (int i = 0; i < 8; i++)
                    {
                        float angle = (float)i * angleStep + (float)frame * 10f;
                        double rad = java.lang.JMath.ToRadians((double)angle);
                        float px = (float)centerX + (float)(radius * java.lang.JMath.Cos(rad));
                        float py = (float)centerY + (float)(radius * java.lang.JMath.Sin(rad));
                        apdat_.stageItemData_[this.value1_].Draw(g, px - 16f, py - 16f, 100, true);
                    }
                    g.SetRenderMode(0, 255, 0);
                }
                // The burst starts at frame 40, 16 pixels below the spiral's centre.
                if (frame >= 40)
                {
                    int effectFrame = frame - 40;
                    int effectX = wnd[WNDRET_LEFT] + wnd[WNDRET_WIDTH] / 2;
                    int effectY = picY + 12 + 16;
                    if (effectFrame < apdat_.resCom_.seb[59].GetMaxFrame())
                    {
                        apdat_.resCom_.seb[59].DrawFrame(g, (float)effectX, (float)effectY, apdat_.resCom_.img, effectFrame, -1);
                    }
                }
                if (this.frame_ >= 40)
                {
                    data.StageItemData item = apdat_.stageItemData_[this.value1_];
                    data.AttackMotionData motion = apdat_.attackMotionData_[item.skill_];
                    // From frame 40 the message box is revealed from the top down, its clip
                    // growing to the box height over 20 frames.
                    int clipH = kairo.unity.graph.Graph.Easing(0, wnd[WNDRET_BOX_HEIGHT], 20, this.frame_ - 40, 0);
                    g.ClipRect((float)wnd[WNDRET_BOX_LEFT], (float)wnd[WNDRET_BOX_TOP], (float)wnd[WNDRET_BOX_WIDTH], (float)clipH, true);
                    // The <co=25,85,255> markup colours the inserted skill name.
                    string msg = StringUtil.Replace(LT("新しいスキル\n<co=25,85,255><0></co>\nを覚えた!!"), motion.name_);
                    TextLayout.Draw(g, msg, (float)wnd[WNDRET_BOX_LEFT], (float)wnd[WNDRET_BOX_TOP], (float)wnd[WNDRET_BOX_WIDTH], (float)wnd[WNDRET_BOX_HEIGHT], AppData.COLOR_BLACK, 4, 34);
                    g.PopClip();
                }
                if (this.frame_ >= 60)
                {
                    apdat_.resCom_.seb[8].Draw(g, (float)(wnd[WNDRET_BOX_LEFT] + wnd[WNDRET_BOX_WIDTH] - 5), (float)(wnd[WNDRET_BOX_TOP] + wnd[WNDRET_BOX_HEIGHT] - 5), apdat_.resCom_.img, -1);
                }
                // The touch is added from frame 10, though the prompt only appears at frame 60.
                if (this.frame_ >= 10)
                {
                    surface.GameView.AddTouch(2);
                }
            }
            else if (this.type_ == TYPE_ITEM_NOURYOKU_OBOETA)
            {
                int[] wnd = this.DrawWindow(g, (VIEW_W - 200) / 2, (VIEW_H - 46 - 170 - 25) / 2 + 20, 200, 170, null, 10, 104, 10, 0, WNDFLAG_BOX, 0, -1);
                apdat_.DrawTitleBar01(g, VIEW_W / 2, wnd[WNDRET_TOP] - 15, "報告");
                // The frame's size comes from frame 0's bounding rectangle, and the fighter stands
                // 14 pixels above its bottom, centred.
                int width = apdat_.resCom_.seb[31].GetBoundingRect(0)[2];
                int height = apdat_.resCom_.seb[31].GetBoundingRect(0)[3];
                int frameX = wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - width) / 2;
                int frameY = wnd[WNDRET_TOP] + 14;
                int humanX = frameX + width / 2;
                int humanY = frameY + height - 14;
                apdat_.resCom_.seb[31].DrawFrame(g, (float)frameX, (float)frameY, apdat_.resCom_.img, 0, -1);
                surface.GameView.AddTouch(g, 32, frameX, frameY, width, height, 131172);
                if (this.frame_ > 1)
                {
                    int frame = this.frame_;
                    int centerX = wnd[WNDRET_LEFT] + wnd[WNDRET_WIDTH] / 2 - 16;
                    // The ring's centre is the middle of the fighter's height, shifted 16 pixels
                    // up and left since the icon is drawn from its top-left corner.
                    int centerY = humanY - this.human_.GetCharacter().height_ + this.human_.GetCharacter().height_ / 2 - 16;
                    int alpha = kairo.unity.graph.Graph.Easing(255, 0, 40, frame, 0);
                    if (alpha > 0)
                    {
                        int radius = kairo.unity.graph.Graph.Easing(80, 10, 40, frame, 0);
                        float angleStep = 45f;
                        g.SetRenderMode(1, alpha, 255 - alpha);
                        for (int i = 0; i < 8; i++)
                        {
                            float angle = (float)i * angleStep + (float)frame * 10f;
                            if (angle % 360f >= 180f)
                            {
                                double rad = java.lang.JMath.ToRadians((double)angle);
                                float px = (float)centerX + (float)(radius * java.lang.JMath.Cos(rad));
                                float py = (float)centerY + (float)(radius * java.lang.JMath.Sin(rad)) / 4f;
                                apdat_.stageItemData_[this.value1_].Draw(g, px, py, 100, true);
                            }
                        }
                        g.SetRenderMode(0, 255, 0);
                    }
                }
                this.human_.DrawHuman(g, humanX, humanY, 4, 0);
                if (this.frame_ >= 60)
                {
                    apdat_.DrawFukidashi(g, humanX, humanY - this.human_.GetCharacter().height_, 6);
                }
                // The second pass draws the front half of the ring, the same ring as the first
                // pass, and then starts the burst at frame 40.
                if (this.frame_ > 1)
                {
                    int frame = this.frame_;
                    int centerX = wnd[WNDRET_LEFT] + wnd[WNDRET_WIDTH] / 2 - 16;
                    int centerY = humanY - this.human_.GetCharacter().height_ + this.human_.GetCharacter().height_ / 2 - 16;
                    int alpha = kairo.unity.graph.Graph.Easing(255, 0, 40, frame, 0);
                    if (alpha > 0)
                    {
                        int radius = kairo.unity.graph.Graph.Easing(80, 10, 40, frame, 0);
                        float angleStep = 45f;
                        g.SetRenderMode(1, alpha, 255 - alpha);
                        for (int i = 0; i < 8; i++)
                        {
                            float angle = (float)i * angleStep + (float)frame * 10f;
                            if (angle % 360f < 180f)
                            {
                                double rad = java.lang.JMath.ToRadians((double)angle);
                                float px = (float)centerX + (float)(radius * java.lang.JMath.Cos(rad));
                                float py = (float)centerY + (float)(radius * java.lang.JMath.Sin(rad)) / 4f;
                                apdat_.stageItemData_[this.value1_].Draw(g, px, py, 100, true);
                            }
                        }
                        g.SetRenderMode(0, 255, 0);
                    }
                    if (frame >= 40)
                    {
                        int effectFrame = frame - 40;
                        int effectX = wnd[WNDRET_LEFT] + wnd[WNDRET_WIDTH] / 2;
                        int effectY = centerY + 16;
                        if (effectFrame < apdat_.resCom_.seb[59].GetMaxFrame())
                        {
                            apdat_.resCom_.seb[59].DrawFrame(g, (float)effectX, (float)effectY, apdat_.resCom_.img, effectFrame, -1);
                        }
                    }
                }
                if (this.frame_ >= 40)
                {
                    data.StageItemData item = apdat_.stageItemData_[this.value1_];
                    data.NouryokuData nouryokuData = apdat_.nouryokuData_[item.nouryoku_];
                    int clipH = kairo.unity.graph.Graph.Easing(0, wnd[WNDRET_BOX_HEIGHT], 20, this.frame_ - 40, 0);
                    g.ClipRect((float)wnd[WNDRET_BOX_LEFT], (float)wnd[WNDRET_BOX_TOP], (float)wnd[WNDRET_BOX_WIDTH], (float)clipH, true);
                    string msg = StringUtil.Replace(LT("新しい能力\n<co=25,85,255><0></co>\nを覚えた!!"), nouryokuData.name_);
                    TextLayout.Draw(g, msg, (float)wnd[WNDRET_BOX_LEFT], (float)wnd[WNDRET_BOX_TOP], (float)wnd[WNDRET_BOX_WIDTH], (float)wnd[WNDRET_BOX_HEIGHT], AppData.COLOR_BLACK, 4, 34);
                    g.PopClip();
                }
                if (this.frame_ >= 60)
                {
                    apdat_.resCom_.seb[8].Draw(g, (float)(wnd[WNDRET_BOX_LEFT] + wnd[WNDRET_BOX_WIDTH] - 5), (float)(wnd[WNDRET_BOX_TOP] + wnd[WNDRET_BOX_HEIGHT] - 5), apdat_.resCom_.img, -1);
                }
                if (this.frame_ >= 10)
                {
                    surface.GameView.AddTouch(2);
                }
            }
            else if (this.type_ == 52)
            {
                this.DrawFullScreenTitle(g, "実績");
                int listTop = ZISSEKI_LIST_TOP;
                int listX = (VIEW_W - 196 * this.numMaxViewW_) / 2;
                int spacing = 0;
                this.ScrollList(56, spacing, false, false);
                string[] typeNames = data.ZissekiData.TYPE_NAME;
                int tabStep = 79;
                for (int tab = 0; tab < typeNames.Length; tab++)
                {
                    int tabX = (VIEW_W - (tabStep * (typeNames.Length - 1) + 58)) / 2 + tabStep * tab;
                    int tabY = listTop - 28 - 5;
                    int backDark = 1;
                    int col = AppData.COLOR_BLACK;
                    int colBold = AppData.COLOR_WHITE;
                    if (this.page_ == tab)
                    {
                        backDark = 0;
                        col = Graphics.GetColorOfRGB(255, 255, 255);
                        colBold = Graphics.GetColorOfRGB(132, 50, 0);
                    }
                    apdat_.resInterface_.seb[45].DrawFrame(g, (float)tabX, (float)tabY, apdat_.resInterface_.img, backDark, -1);
                    AppData.DrawStringBold(g, typeNames[tab], (float)(tabX + 29), (float)(tabY + 14), colBold, col, 34, 10);
                    Vector entries = (Vector)this.ary2_.ElementAt(tab);
                    apdat_.DrawNumImage(g, 8, "", entries.Size(), "", tabX + 58 - 1, tabY + 1, 0, 4);
                    bool hasReward = false;
                    for (int k = 0; k < entries.Size(); k++)
                    {
                        data.ZissekiData entry = (data.ZissekiData)entries.ElementAt(k);
                        if (tab == 0)
                        {
                            if (entry.IsTassei())
                            {
                                hasReward = true;
                                break;
                            }
                        }
                        else if (entry.IsTassei() && entry.count_ == 0)
                        {
                            hasReward = true;
                            break;
                        }
                    }
                    if (hasReward && this.update_ / 10 % 2 == 0)
                    {
                        apdat_.resCom_.seb[85].DrawFrame(g, (float)(tabX - 1), (float)(tabY + 1), apdat_.resCom_.img, 0, -1);
                    }
                    surface.GameView.AddTouch(g, 33, tabX, tabY, 58, 28, 1114112 | tab, kairo.unity.surface.TouchOption.Create().Margin(10, 10, 20, 10));
                }
                apdat_.resInterface_.seb[45].DrawFrame(g, 0f, (float)(listTop - 5 - 4), apdat_.resInterface_.img, 2, -1);
                apdat_.DrawSebScale(g, 0, listTop - 5, apdat_.resInterface_.seb[55], 0, 240, -1);
                int extra = 0;
                int viewH = this.listViewH_;
                int linesNum = this.GetLinesNum();
                // Rows are 56 high with no spacing.
                int contentH = linesNum * 56;
                if (this.numElements_ > this.numMaxViewW_ * this.numMaxViewH_)
                {
                    apdat_.DrawVerticalScroll00(g, listX + 196 * this.numMaxViewW_ + 1, listTop, 8, viewH + extra, -this.touchScroll_, contentH, viewH);
                }
                g.ClipRect(0f, (float)listTop, (float)VIEW_W, (float)this.listViewH_, true);
                if (this.view_.CheckFirstTouch(17))
                {
                    surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(32));
                }
                else
                {
                    surface.GameView.AddTouch(g, 17, listX, listTop, this.view_.GetGameWidth(), viewH, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(1));
                }
                for (int i = 0; i < this.numElements_; i++)
                {
                    if (i / this.numMaxViewW_ < this.scrollValue_ - 1 || i / this.numMaxViewW_ > this.scrollValue_ + this.numMaxViewH_ + 1)
                    {
                        continue;
                    }
                    int x = listX + i % this.numMaxViewW_ * 196;
                    int y = listTop + i / this.numMaxViewW_ * 56 + this.touchScroll_;
                    if (i >= this.ary1_.Size())
                    {
                        continue;
                    }
                    data.ZissekiData zisseki = (data.ZissekiData)this.ary1_.ElementAt(i);
                    // type_ 2 entries run for a limited term: the start and end month and date are
                    // read from entries 2 and 3 of the first two rows of termScript_. The reward
                    // preview follows execScript_[0][0]: 20 shows a fighter, 19 an item.
                    if (zisseki.type_ == 2)
                    {
                        int[] upper = AppData.DrawListBox(g, x, y, 196, 26, false, false);
                        int[] lower = AppData.DrawListBox(g, x, y + 26 - 2, 196, 31, false, false);
                        int startMonth = zisseki.termScript_[0][2];
                        int startDate = zisseki.termScript_[0][3];
                        int endMonth = zisseki.termScript_[1][2];
                        int endDate = zisseki.termScript_[1][3];
                        g.PushFont(10);
                        g.SetColor(AppData.COLOR_BLACK);
                        if (zisseki.count_ > 0)
                        {
                            g.SetColor(AppData.COLOR_GRAY);
                        }
                        if (zisseki.execScript_[0][0] == 20)
                        {
                            data.Character character = apdat_.characters_[zisseki.execScript_[0][1]];
                            apdat_.resCom_.seb[159].DrawFrame(g, (float)(lower[0] + lower[2] - 22 + 2), (float)(lower[1] + lower[3] - 4), apdat_.resCom_.img, 15, -1);
                            // The image clip cuts the fighter off 13 pixels above the lower box's
                            // bottom, so it appears to stand inside the chest sprite drawn just
                            // before.
                            g.PushImageClip((float)lower[0], 0f, (float)lower[2], (float)(lower[1] + lower[3] - 13));
                            character.Draw(g, lower[0] + lower[2] - 22, lower[1] + lower[3] - 4, 0, character.GetSebWait() + 1, 0);
                            g.PopImageClip();
                        }
                        else if (zisseki.execScript_[0][0] == 19)
                        {
                            data.StageItemData item = apdat_.stageItemData_[zisseki.execScript_[0][1]];
                            item.Draw(g, lower[0] + lower[2] - 36, lower[1], 100, true);
                            g.DrawString(item.name_, (float)(lower[0] + lower[2] - 40), (float)(lower[1] + lower[3] / 2 - 1), 36);
                        }
                        // StringUtil.Replace fills <0>, <1> and so on in order from one
                        // tab-separated string, here month, date, month, date.
                        string term = StringUtil.Replace("<0>/<1>～<2>/<3>限定", startMonth + "\t" + startDate + "\t" + endMonth + "\t" + endDate);
                        g.DrawString(term, (float)(upper[0] + 2), (float)upper[1]);
                        g.DrawString(zisseki.GetName(), (float)(upper[0] + 8), (float)(upper[1] + 12));
                        string condition = StringUtil.Replace("条件 <0>", zisseki.GetTermText());
                        g.DrawString(condition, (float)(upper[0] + upper[2] - 8), (float)(upper[1] + 12), 4);
                        // Three end states: count_ above 0 shows "終了" (ended) in grey; achieved
                        // shows "達成!!" in red and is the only state that gets a touch; otherwise
                        // the current progress text is shown.
                        if (zisseki.count_ > 0)
                        {
                            g.SetColor(AppData.COLOR_GRAY);
                            g.DrawString("終了", (float)(lower[0] + 8), (float)(lower[1] + lower[3] / 2 - 1), 32);
                        }
                        else if (zisseki.IsTassei())
                        {
                            g.SetColor(255, 0, 65);
                            g.DrawString("達成!!", (float)(lower[0] + 8), (float)(lower[1] + lower[3] / 2 - 1), 32);
                            this.AddScrollListTouch(g, x, y, 196, 56, listTop, viewH, i, 5, 131072);
                        }
                        else
                        {
                            g.SetColor(AppData.COLOR_GRAY);
                            string current = StringUtil.Replace("現在 <0>", zisseki.GetGenzaiText());
                            g.DrawString(current, (float)(lower[0] + 8), (float)(lower[1] + lower[3] / 2 - 1), 32);
                        }
                        g.PopFont();
                    }
                    else
                    {
                        // The two boxes overlap by 2 pixels. For type_ 1, count_ above 0 greys the
                        // row and says "また明日挑戦してね" (try again tomorrow).
                        int[] upper = AppData.DrawListBox(g, x, y, 196, 28, false, false);
                        int[] lower = AppData.DrawListBox(g, x, y + 26, 196, 28, false, false);
                        g.PushFont(10);
                        g.SetColor(AppData.COLOR_BLACK);
                        if (zisseki.type_ == 1 && zisseki.count_ > 0)
                        {
                            g.SetColor(AppData.COLOR_GRAY);
                        }
                        g.DrawString(zisseki.GetName(), (float)(upper[0] + 8), (float)(upper[1] + upper[3] / 2 - 1), 32);
                        string condition = StringUtil.Replace("条件 <0>", zisseki.GetTermText());
                        g.DrawString(condition, (float)(upper[0] + upper[2] - 8), (float)(upper[1] + upper[3] / 2 - 1), 36);
                        // pointType_ 0 rewards tickets and 1 research points; other values show no
                        // reward.
                        if (zisseki.pointType_ == 0)
                        {
                            apdat_.DrawNumTicketImage(g, 20, "", zisseki.point_, "", lower[0] + lower[2] - 8, lower[1] + lower[3] / 2, 0, 36);
                        }
                        else if (zisseki.pointType_ == 1)
                        {
                            apdat_.DrawNumResearchPointImage(g, 20, "", zisseki.point_, "", lower[0] + lower[2] - 8, lower[1] + lower[3] / 2, 0, 36);
                        }
                        if (zisseki.type_ == 1 && zisseki.count_ > 0)
                        {
                            g.SetColor(AppData.COLOR_GRAY);
                            g.DrawString("また明日挑戦してね", (float)(lower[0] + 8), (float)(lower[1] + lower[3] / 2 - 1), 32);
                        }
                        else if (zisseki.IsTassei())
                        {
                            g.SetColor(255, 0, 65);
                            g.DrawString("達成!!", (float)(lower[0] + 8), (float)(lower[1] + lower[3] / 2 - 1), 32);
                            this.AddScrollListTouch(g, x, y, 196, 56, listTop, viewH, i, 5, 131072);
                        }
                        else
                        {
                            g.SetColor(AppData.COLOR_GRAY);
                            string current = StringUtil.Replace("現在 <0>", zisseki.GetGenzaiText());
                            g.DrawString(current, (float)(lower[0] + 8), (float)(lower[1] + lower[3] / 2 - 1), 32);
                        }
                        g.PopFont();
                    }
                }
                g.PopClip();
                // The research point balance is drawn after the list clip is popped, so it is not
                // cut off.
                apdat_.DrawNumResearchPointImage(g, 21, "", apdat_.GetResearchPoint(), "", VIEW_W - 2, 17, 0, 4);
            }
            else if (this.type_ == TYPE_ZISSEKI_GET || this.type_ == 66 || this.type_ == TYPE_ZISSEKI_GET_RESEARCH_POINT || this.type_ == TYPE_GETSUGAKU_LOGIN_BONUS || this.type_ == TYPE_RESEARCH_POINT_GET)
            {
                if (!apdat_.IsTopForm(this))
                {
                    return;
                }
                int bandH = 140;
                int textH = 36;
                g.SetRenderMode(1, 192, 63);
                int[] band = AppData.FillRect3(g, -3f, (VIEW_H - bandH) / 2, VIEW_W + 6, bandH, Graphics.GetColorOfRGB(115, 165, 195), AppData.COLOR_WHITE, Graphics.GetColorOfRGB(230, 100, 171));
                g.SetRenderMode(0, 255, 0);
                int[] textBox = AppData.FillRect(g, 0f, band[1] + 96, VIEW_W, textH, AppData.COLOR_WHITE);
                int picH = 59;
                int picW = 160;
                int[] pic = AppData.DrawRect(g, band[0] + (band[2] - picW) / 2, band[1] + 30, picW - 1, picH - 1, Graphics.GetColorOfRGB(255, 209, 25));
                g.ClipRect((float)(pic[0] + 1), (float)(pic[1] + 1), (float)(pic[2] - 1), (float)(pic[3] - 1), true);
                // The picture uses a background from resBG_, drawn 33 above the band so its lower
                // part shows through the clip.
                apdat_.resBG_.seb[8].DrawFrame(g, (float)(band[0] + (band[2] - 240) / 2 + 10), (float)(band[1] - 33), apdat_.resBG_.img, 0, -1);
                g.PopClip();
                apdat_.DrawSebScale2(g, (float)(band[0] + band[2] / 2 - 48), (float)(band[1] + 84), apdat_.resCom_.seb[64], 0, 100, null, null);
                apdat_.DrawSebScale2(g, (float)(band[0] + band[2] / 2 + 48), (float)(band[1] + 84), apdat_.resCom_.seb[64], 1, 100, null, null);
                if (this.type_ == TYPE_ZISSEKI_GET || this.type_ == 66 || this.type_ == TYPE_GETSUGAKU_LOGIN_BONUS)
                {
                    apdat_.DrawNumTicketImage(g, 20, "", this.value1_, "", band[0] + band[2] / 2, band[1] + 50, 0, 2);
                }
                else
                {
                    apdat_.DrawNumResearchPointImage(g, 20, "", this.value1_, "", band[0] + band[2] / 2, band[1] + 50, 0, 2);
                }
                g.SetColor(AppData.COLOR_WHITE);
                g.PushFont(10);
                // The banner title follows the type; type 66 draws none.
                if (this.type_ == TYPE_ZISSEKI_GET || this.type_ == TYPE_ZISSEKI_GET_RESEARCH_POINT)
                {
                    g.DrawString("実績", (float)(band[0] + band[2] / 2), (float)(band[1] + 18), 2);
                }
                else if (this.type_ == TYPE_GETSUGAKU_LOGIN_BONUS)
                {
                    g.DrawString("ファイターパス", (float)(band[0] + band[2] / 2), (float)(band[1] + 18), 2);
                }
                else if (this.type_ == TYPE_RESEARCH_POINT_GET)
                {
                    g.DrawString("購入ありがとうございました", (float)(band[0] + band[2] / 2), (float)(band[1] + 18), 2);
                }
                g.PopFont();
                int frameIndex = this.frame_ % apdat_.resCom_.seb[111].GetMaxFrame();
                apdat_.resCom_.seb[111].DrawFrame(g, (float)(band[0] + band[2] / 2), (float)(band[1] - 8), apdat_.resCom_.img, frameIndex, -1);
                frameIndex = this.frame_ % apdat_.resCom_.seb[167].GetMaxFrame();
                apdat_.resCom_.seb[167].DrawFrame(g, (float)(pic[0] - 22), (float)(pic[1] - 8), apdat_.resCom_.img, frameIndex, -1);
                frameIndex = (this.frame_ + 3) % apdat_.resCom_.seb[167].GetMaxFrame();
                apdat_.resCom_.seb[167].DrawFrame(g, (float)(pic[0] - 10), (float)(pic[1] + pic[3] + 4), apdat_.resCom_.img, frameIndex, -1);
                frameIndex = (this.frame_ + 6) % apdat_.resCom_.seb[167].GetMaxFrame();
                apdat_.resCom_.seb[167].DrawFrame(g, (float)(pic[0] + pic[2] + 12), (float)(pic[1] - 16), apdat_.resCom_.img, frameIndex, -1);
                frameIndex = (this.frame_ + 6) % apdat_.resCom_.seb[167].GetMaxFrame();
                apdat_.resCom_.seb[167].DrawFrame(g, (float)(pic[0] + pic[2] + 22), (float)(pic[1] + pic[3] - 4), apdat_.resCom_.img, frameIndex, -1);
                if (this.frame_ >= 10)
                {
                    int effectFrame = this.frame_ - 10;
                    if (effectFrame < apdat_.resCom_.seb[59].GetMaxFrame())
                    {
                        apdat_.resCom_.seb[59].DrawFrame(g, (float)(band[0] + band[2] / 2), (float)(band[1] + 50 + 5), apdat_.resCom_.img, effectFrame, -1);
                    }
                }
                if (this.frame_ >= 10)
                {
                    int clipH = this.frame_ - 10;
                    if (clipH >= textBox[3])
                    {
                        clipH = textBox[3];
                    }
                    g.ClipRect((float)textBox[0], (float)textBox[1], (float)textBox[2], (float)clipH, true);
                    string msg = null;
                    if (this.type_ == TYPE_ZISSEKI_GET || this.type_ == 66 || this.type_ == TYPE_GETSUGAKU_LOGIN_BONUS)
                    {
                        msg = StringUtil.Replace("チケットを<co=25,85,255><0></co>枚手に入れた！！", java.lang.JString.ValueOf(this.value1_));
                    }
                    else
                    {
                        msg = StringUtil.Replace("ファイターメダルを<co=25,85,255><0></co>枚手に入れた！！", java.lang.JString.ValueOf(this.value1_));
                    }
                    g.PushFont(10);
                    TextLayout.Draw(g, msg, (float)textBox[0], (float)textBox[1], (float)textBox[2], (float)textBox[3], AppData.COLOR_BLACK, 0, 34);
                    g.PopFont();
                    g.PopClip();
                }
                if (this.frame_ >= 40)
                {
                    apdat_.resCom_.seb[8].Draw(g, (float)(textBox[0] + textBox[2] - 5), (float)(textBox[1] + textBox[3] - 5), apdat_.resCom_.img, -1);
                }
                surface.GameView.AddTouch(2);
            }
            else if (this.type_ == 54)
            {
                // Type 54 hands the whole frame to DrawMenu.
                this.DrawMenu(g);
            }
            else if (this.type_ == TYPE_NEW_GAME)
            {
                int[] wnd = this.DrawFillWindow(g, 0, (VIEW_H - 200 - 20) / 2, 240, 200, null, 0);
                apdat_.DrawTitleBar01(g, VIEW_W / 2, wnd[WNDRET_TOP] - 20, "ニューゲーム");
                int rowW = 222;
                int labelW = 67;
                int valueW = rowW - labelW + 1;
                int nameH = 32;
                int charaRowH = 115;
                int charaH = 78;
                // The info row is 115 - 78 + 1 = 38 pixels, and rows advance by height minus one
                // so shared borders overlap.
                int infoH = charaRowH - charaH + 1;
                int rowX = wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - rowW) / 2;
                int rowY = wnd[WNDRET_TOP] + 13;
                int textColor = AppData.COLOR_BLUE;
                int[] labelBox = AppData.FillRect2(g, rowX, rowY, labelW, nameH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(210, 234, 255));
                int[] valueBox = AppData.FillRect2(g, rowX + labelW - 1, rowY, valueW, nameH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                // With no name entered, a marker points at the name row and gray placeholder text
                // "名前を入力してください" (please enter a name) is shown.
                if (this.text2_ == null || this.text2_.Length == 0)
                {
                    apdat_.resCom_.seb[0].Draw(g, (float)(valueBox[0] + valueBox[2]), (float)(valueBox[1] + valueBox[3] / 2), apdat_.resCom_.img, -1);
                }
                TextLayout.Draw(g, "登録名", (float)(labelBox[0] + 2), (float)(labelBox[1] + 2), (float)(labelBox[2] - 4), (float)(labelBox[3] - 4), AppData.COLOR_BLACK, 0, 34);
                string name;
                if (this.text2_ == null || this.text2_.Length == 0)
                {
                    name = "名前を入力してください";
                    textColor = AppData.COLOR_GRAY;
                }
                else
                {
                    name = this.text2_;
                    textColor = AppData.COLOR_BLUE;
                }
                TextLayout.Draw(g, name, (float)(valueBox[0] + 2), (float)(valueBox[1] + 2), (float)(valueBox[2] - 4), (float)(valueBox[3] - 4), textColor, 0, 34);
                surface.GameView.AddTouch(g, 32, rowX, rowY, rowW, nameH, 131172, kairo.unity.surface.TouchOption.Create().Margin(10, 10, 0, 10));
                rowY += nameH - 1;
                labelBox = AppData.FillRect2(g, rowX, rowY, labelW, charaRowH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(210, 234, 255));
                TextLayout.Draw(g, "ファイター", (float)(labelBox[0] + 2), (float)(labelBox[1] + 2), (float)(labelBox[2] - 4), (float)(labelBox[3] - 4), AppData.COLOR_BLACK, 0, 34);
                valueBox = AppData.FillRect2(g, rowX + labelW - 1, rowY, valueW, charaH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                data.Character character = (data.Character)this.ary1_.ElementAt(this.page_);
                // The fighter is drawn at scale 200, 6 pixels above the box bottom.
                character.DrawScale(g, valueBox[0] + valueBox[2] / 2, valueBox[1] + valueBox[3] - 6, 0, character.GetSebWait(), 0, 200);
                // The arrows move inward and back: update_ % 20 / 5 runs 0 to 3 and repeats,
                // moving each arrow up to 3 pixels toward the centre. They pass tags 16 and 18 and
                // sprite frames 3 and 1.
                surface.GameView.AddTouch(g, 1, valueBox[0] + 30 + this.update_ % 20 / 5, valueBox[1] + valueBox[3] / 2, apdat_.resCom_.seb[42], 3, 16, kairo.unity.surface.TouchOption.Create().Margin(20, 20, 40, 40));
                surface.GameView.AddTouch(g, 1, valueBox[0] + valueBox[2] - 30 - this.update_ % 20 / 5, valueBox[1] + valueBox[3] / 2, apdat_.resCom_.seb[42], 1, 18, kairo.unity.surface.TouchOption.Create().Margin(20, 20, 40, 40));
                rowY += charaH - 1;
                valueBox = AppData.FillRect2(g, rowX + labelW - 1, rowY, valueW, infoH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                this.DrawCharacterInfo(g, character, valueBox[0], valueBox[1], valueBox[2], valueBox[3]);
                this.AddCommandButtonOK(g, wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - 120) / 2, wnd[WNDRET_BOTTOM] - 35, true, 131272);
            }
            else if (this.type_ == 56 || this.type_ == TYPE_FRIEND_LIST || this.type_ == TYPE_FRIEND_OWAKARE_LIST)
            {
                Vector friends = (Vector)this.ary1_.ElementAt(this.page_);
                int listTop = FRIEND_SENTAKU_LIST_TOP;
                int listX = (VIEW_W - 196) / 2;
                int spacing = 2;
                if (this.type_ == 56)
                {
                    this.DrawFullScreenTitle(g, "フレンドを選択してください");
                }
                if (this.type_ == TYPE_FRIEND_LIST)
                {
                    // The title shows how many friends there are out of GetFriendLimitNum.
                    this.DrawFullScreenTitle(g, StringUtil.Replace("フレンド一覧 <0>/<1>人", friends.Size() + "\t" + apdat_.GetFriendLimitNum()));
                }
                else if (this.type_ == TYPE_FRIEND_OWAKARE_LIST)
                {
                    this.DrawFullScreenTitle(g, "誰とお別れしますか？");
                }
                if (this.type_ == 56)
                {
                    AppData.DrawString(g, "長押しで詳細", (float)(VIEW_W - 1), 30f, AppData.COLOR_BLACK, 68, 8);
                }
                this.ScrollList(44, spacing, false, false);
                if (this.type_ == 56)
                {
                    string[] tabs = new string[]
                    {
                        "ｵﾝﾗｲﾝ",
                        "お友達"
                    };
                    int tabStep = 88;
                    for (int tab = 0; tab < tabs.Length; tab++)
                    {
                        int tabX = (VIEW_W - (tabStep * (tabs.Length - 1) + 58)) / 2 + tabStep * tab;
                        int tabY = listTop - 28 - 5;
                        int backDark = 1;
                        int col = AppData.COLOR_BLACK;
                        int colBold = AppData.COLOR_WHITE;
                        if (this.page_ == tab)
                        {
                            backDark = 0;
                            col = Graphics.GetColorOfRGB(255, 255, 255);
                            colBold = Graphics.GetColorOfRGB(132, 50, 0);
                        }
                        apdat_.resInterface_.seb[45].DrawFrame(g, (float)tabX, (float)tabY, apdat_.resInterface_.img, backDark, -1);
                        AppData.DrawStringBold(g, tabs[tab], (float)(tabX + 29), (float)(tabY + 14), colBold, col, 34, 10);
                        surface.GameView.AddTouch(g, 33, tabX, tabY, 58, 28, 1114112 | tab, kairo.unity.surface.TouchOption.Create().Margin(10, 10, 20, 10));
                    }
                    apdat_.resInterface_.seb[45].DrawFrame(g, 0f, (float)(listTop - 5 - 4), apdat_.resInterface_.img, 2, -1);
                    apdat_.DrawSebScale(g, 0, listTop - 5, apdat_.resInterface_.seb[55], 0, 240, -1);
                }
                int extra = 0;
                int viewH = this.listViewH_;
                int linesNum = this.GetLinesNum();
                int contentH = linesNum * 46 - spacing;
                if (this.numElements_ > this.numMaxViewW_ * this.numMaxViewH_)
                {
                    apdat_.DrawVerticalScroll00(g, listX + 196 + 1 * this.numMaxViewW_, listTop, 8, viewH + extra, -this.touchScroll_, contentH, viewH);
                }
                g.ClipRect(0f, (float)listTop, (float)VIEW_W, (float)this.listViewH_, true);
                if (this.frame2_ <= 0)
                {
                    if (this.view_.CheckFirstTouch(17))
                    {
                        surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(32));
                    }
                    else
                    {
                        // Here the drag region is a fixed 392 pixels wide.
                        surface.GameView.AddTouch(g, 17, listX, listTop, 392, viewH, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(1));
                    }
                }
                // The current time in seconds is taken once for every row.
                long nowSeconds = AppData.GetTimeMillis() / 1000L;
                for (int i = 0; i < this.numElements_; i++)
                {
                    if (i / this.numMaxViewW_ < this.scrollValue_ - 1 || i / this.numMaxViewW_ > this.scrollValue_ + this.numMaxViewH_ + 1)
                    {
                        continue;
                    }
                    if (i >= friends.Size())
                    {
                        continue;
                    }
                    int x = listX + i % this.numMaxViewW_ * 196;
                    int y = listTop + i / this.numMaxViewW_ * 46 + this.touchScroll_;
                    game.Human human = (game.Human)friends.ElementAt(i);
                    long recastTime = apdat_.GetFriendRecastTime(human.friend_);
                    // In type 56, a friend with a recast time other than -1 is drawn at half
                    // strength.
                    if (this.type_ == 56 && recastTime != -1L)
                    {
                        g.SetRenderMode(0, 128, 127);
                    }
                    int[] box = AppData.FillRect2(g, x + 42 - 4, y, 158f, 44f, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                    this.DrawCharaBox01(g, x, y, human, false);
                    if (this.type_ == TYPE_FRIEND_LIST || this.type_ == TYPE_FRIEND_OWAKARE_LIST)
                    {
                        int levelX = apdat_.DrawNumImage(g, 12, "", human.GetLevel(), "", x + 42 - 6 + 2, y + 31, 0, 4);
                        apdat_.resCom_.seb[40].DrawFrame(g, (float)(levelX - 2), (float)(y + 31), apdat_.resCom_.img, 1, -1);
                        g.SetColor(102, 164, 193);
                        // A divider in three segments of 70, 14 and 7 pixels, each paler than the
                        // last.
                        g.FillRect((float)(box[0] + 4), (float)(box[1] + 20), 70f, 1f);
                        g.SetColor(165, 196, 210);
                        g.FillRect((float)(box[0] + 4 + 70), (float)(box[1] + 20), 14f, 1f);
                        g.SetColor(216, 235, 243);
                        g.FillRect((float)(box[0] + 4 + 70 + 14), (float)(box[1] + 20), 7f, 1f);
                        g.SetColor(AppData.COLOR_BLACK);
                        g.PushFont(10);
                        g.DrawString(human.GetName(), (float)(box[0] + 4 + 4), (float)(box[1] + 8));
                        // Elapsed seconds since the friend's login_: under an hour shows minutes,
                        // under a day shows hours, else the login's month and date. For example,
                        // 5400 seconds gives 5400 / 3600 = 1 hour.
                        long elapsed = nowSeconds - (long)human.friend_.login_;
                        string lastPlay;
                        if (elapsed < 3600L)
                        {
                            lastPlay = StringUtil.Replace("<0>分前", java.lang.JString.ValueOf(elapsed / 60L));
                        }
                        else if (elapsed < 86400L)
                        {
                            lastPlay = StringUtil.Replace("<0>時間前", java.lang.JString.ValueOf(elapsed / 3600L));
                        }
                        else
                        {
                            int month = AppData.GetMonth((long)human.friend_.login_ * 1000L);
                            int date = AppData.GetDate((long)human.friend_.login_ * 1000L);
                            lastPlay = StringUtil.Replace("<0>/<1>", month + "\t" + date);
                        }
                        lastPlay = StringUtil.Replace("最終プレイ:<0>", lastPlay);
                        g.PushFont(9);
                        g.DrawString(lastPlay, (float)(box[0] + box[2] - 7), (float)(box[1] + 8), 4);
                        g.PopFont();
                        g.PushFont(10);
                        g.DrawString(StringUtil.Replace("Rank:<0>", java.lang.JString.ValueOf((int)human.friend_.rank_)), (float)(box[0] + 4 + 4), (float)(box[1] + 27), 1);
                        apdat_.resInterface_.seb[64].DrawFrame(g, (float)(box[0] + box[2] - 69), (float)(box[1] + 18), apdat_.resInterface_.img, 0, -1);
                        g.PopFont();
                        g.PopFont();
                        AppData.DrawStringBold(g, "詳細", (float)(box[0] + box[2] - 69 + 31), (float)(box[1] + 18 + 5), Graphics.GetColorOfRGB(132, 50, 0), Graphics.GetColorOfRGB(255, 255, 255), 2, 10);
                        this.AddScrollListTouch(g, x, y, 196, 44, listTop, viewH, i);
                    }
                    else
                    {
                        // Other types show the rank number at the card's lower left, then the
                        // resident info.
                        int rankX = apdat_.DrawNumImage(g, 39, "", human.friend_.rank_.Get(), "", x + 42 - 1, y + 44 - 1, 0, 68);
                        apdat_.resCom_.seb[38].DrawFrame(g, (float)rankX, (float)(y + 44 - 1 - 9), apdat_.resCom_.img, 1, -1);
                        this.DrawResidentInfo(g, human, box[0] + 4, box[1] + 3, box[2] - 4, box[3]);
                    }
                    // A recast countdown is drawn at full strength over the card, with a clock
                    // sprite just left of the time.
                    if (recastTime > -1L)
                    {
                        g.SetRenderMode(0, 255, 0);
                        int timeX = apdat_.DrawTimeImage(g, recastTime, x + 42, y + 2, 4, 39);
                        apdat_.resCom_.seb[29].DrawFrame(g, (float)(timeX - 16), (float)y, apdat_.resCom_.img, 0, -1);
                    }
                    this.AddScrollListTouch(g, x, y, 196, 44, listTop, viewH, i);
                }
                g.PopClip();
                // The friend ID entry button is added only while threadState_ is 0.
                if (this.type_ == 56 || this.type_ == TYPE_FRIEND_LIST)
                {
                    if (this.threadState_ == 0)
                    {
                        this.AddCommandButton(g, VIEW_X + (VIEW_W - 120) / 2, VIEW_H - 46 + 8, "ﾌﾚﾝﾄﾞIDを入力", 0, 786433);
                    }
                }
            }
            else if (this.type_ == TYPE_FRIEND_BONUS)
            {
                int[] wnd = this.DrawFillWindow(g, "フレンドボーナス", 0, 0, 0);
                AppData.DrawString(g, "タッチで詳細を見る", (float)(wnd[WNDRET_LEFT] + wnd[WNDRET_WIDTH] - 1), (float)wnd[WNDRET_TOP], AppData.COLOR_BLACK, 68, 8);
                apdat_.DrawNumResearchPointImage(g, 21, "", apdat_.GetResearchPoint(), "", VIEW_W - 2, 17, 0, 4);
                int listTop = FRIEND_BONUS_LIST_TOP;
                int listX = (VIEW_W - 196) / 2;
                int spacing = 0;
                this.ScrollList(44, spacing, false, false);
                int extra = 0;
                int viewH = this.listViewH_;
                int linesNum = this.GetLinesNum();
                int contentH = linesNum * 44;
                if (this.numElements_ > this.numMaxViewW_ * this.numMaxViewH_)
                {
                    apdat_.DrawVerticalScroll00(g, listX + 196 + 1 * this.numMaxViewW_, listTop, 8, viewH + extra, -this.touchScroll_, contentH, viewH);
                }
                g.ClipRect(0f, (float)listTop, (float)VIEW_W, (float)this.listViewH_, true);
                if (this.frame2_ <= 0)
                {
                    if (this.view_.CheckFirstTouch(17))
                    {
                        surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(32));
                    }
                    else
                    {
                        surface.GameView.AddTouch(g, 17, listX, listTop, 392, viewH, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(1));
                    }
                }
                Vector helpers = (Vector)this.ary1_.ElementAt(this.page_);
                for (int i = 0; i < this.numElements_; i++)
                {
                    if (i / this.numMaxViewW_ < this.scrollValue_ - 1 || i / this.numMaxViewW_ > this.scrollValue_ + this.numMaxViewH_ + 1)
                    {
                        continue;
                    }
                    if (i >= helpers.Size())
                    {
                        continue;
                    }
                    int x = listX + i % this.numMaxViewW_ * 196;
                    int y = listTop + i / this.numMaxViewW_ * 44 + this.touchScroll_;
                    game.Human human = (game.Human)helpers.ElementAt(i);
                    int[] box = AppData.FillRect2(g, x + 42 - 4, y, 158f, 44f, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                    this.DrawCharaBox01(g, x, y, human, false);
                    g.SetColor(AppData.COLOR_BLACK);
                    g.PushFont(10);
                    g.DrawString(StringUtil.Replace("Rank:<0>", java.lang.JString.ValueOf((int)human.friend_.rank_)), (float)(box[0] + 1 + 3 + 4), (float)(box[1] + 3), 1);
                    g.DrawString(human.GetName(), (float)(box[0] + 3 + 1 + 4 + 42), (float)(box[1] + 3), 1);
                    if (apdat_.friends_.Contains(human))
                    {
                        g.SetColor(AppData.COLOR_BLUE);
                        g.DrawString("登録済", (float)(box[0] + box[2] - 3), (float)(box[1] + 3), 4);
                    }
                    g.SetColor(AppData.COLOR_BLACK);
                    if (BitUtil.Check(human.friend_.flag_.Get(), 4))
                    {
                        g.SetColor(255, 25, 252);
                        g.DrawString(LT("バトルで使いました!!"), (float)(box[0] + 3 + 1 + 4), (float)(box[1] + 3 + 13));
                        g.SetColor(AppData.COLOR_BLUE);
                        g.DrawString(LT("協力ﾎﾞｰﾅｽ"), (float)(box[0] + 3 + 1 + 4), (float)(box[1] + 3 + 26));
                        apdat_.DrawNumResearchPointImage(g, 20, "", 20L, "", box[0] + box[2] - 3, box[1] + 3 + 26, 0, 4);
                    }
                    else
                    {
                        g.SetColor(255, 25, 252);
                        g.DrawString(LT("バトルで使いました!!"), (float)(box[0] + 3 + 1 + 4), (float)(box[1] + 3 + 13));
                        g.SetColor(AppData.COLOR_BLUE);
                        g.DrawString(LT("協力ﾎﾞｰﾅｽ"), (float)(box[0] + 3 + 1 + 4), (float)(box[1] + 3 + 26));
                        apdat_.DrawNumResearchPointImage(g, 20, "", 20L, "", box[0] + box[2] - 3, box[1] + 3 + 26, 0, 4);
                    }
                    g.PopFont();
                    this.AddScrollListTouch(g, x, y, 196, 44, listTop, viewH, i);
                }
                g.PopClip();
            }
            else if (this.type_ == 59)
            {
                bool fading = this.feedInFrame_ < 3;
                int alpha = 255;
                if (fading)
                {
                    alpha = 0 + (int)(this.feedInFrame_ * 85f);
                    if (alpha > 255)
                    {
                        alpha = 255;
                    }
                }
                if (fading)
                {
                    g.SetRenderMode(1, alpha, 255 - alpha);
                }
                int cardW = 196;
                int cardH = 44;
                int flags = WNDFLAG_BOX;
                // The boxed window is 240 by 200 with 20 pixels left above for the title bar.
                int[] wnd = this.DrawWindow(g, 0, (VIEW_H - 200 - 20) / 2, 240, 200, null, (240 - cardW) / 2, 56, 42, 0, flags, 0, 0);
                apdat_.DrawTitleBar01(g, VIEW_W / 2, wnd[WNDRET_TOP] - 20, "確認");
                int cardX = (VIEW_W - cardW) / 2;
                int cardY = wnd[WNDRET_BOX_TOP] + 7;
                int[] card = AppData.FillRect2(g, cardX + 42 - 4, cardY, cardW - 38, cardH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                this.DrawCharaBox01(g, cardX, cardY, this.human_, false);
                int rankX = apdat_.DrawNumImage(g, 39, "", this.human_.friend_.rank_.Get(), "", cardX + 42 - 1, cardY + 44 - 1, 0, 68);
                apdat_.resCom_.seb[38].DrawFrame(g, (float)rankX, (float)(cardY + 44 - 1 - 9), apdat_.resCom_.img, 1, -1);
                // The friend card reuses the rank and resident info layout of the friend list
                // rows.
                this.DrawResidentInfo(g, this.human_, card[0] + 4, card[1] + 3, card[2] - 4, card[3]);
                if (fading)
                {
                    g.SetRenderMode(1, alpha, 255 - alpha);
                }
                string question = "フレンド一覧に\n登録しますか？";
                TextLayout.Draw(g, question, (float)(wnd[WNDRET_BOX_LEFT] + 3), (float)(wnd[WNDRET_BOX_TOP] + 62), (float)(wnd[WNDRET_BOX_WIDTH] - 6), 28f, AppData.COLOR_BLACK, 2, 2);
                string note = "登録しておくとバトルに\nいつでも連れていけるよ。";
                g.PushFont(9);
                TextLayout.Draw(g, note, (float)(wnd[WNDRET_BOX_LEFT] + 3), (float)(wnd[WNDRET_BOX_TOP] + 112), (float)(wnd[WNDRET_BOX_WIDTH] - 6), 26f, AppData.COLOR_BLACK, 4, 2);
                g.PopFont();
                int buttonStep = 100;
                int buttonY = wnd[WNDRET_BOX_BOTTOM] + 6;
                for (int i = 0; i < this.selectButtons_.Length; i++)
                {
                    // The buttons are centred on X 120 with a 100-pixel step. For example, two
                    // buttons sit at 70 and 170.
                    int cx = 120 - (this.selectButtons_.Length - 1) * buttonStep / 2 + i * buttonStep;
                    this.AddCommandButtonSmallCenter(g, cx, buttonY, this.selectButtons_[i], 131072 | i, true, 0);
                }
                if (fading)
                {
                    g.SetRenderMode(0, 255, 0);
                }
            }
            else if (this.type_ == 62)
            {
                this.DrawFillWindow(g, "どこで修行しますか？", 0, 0, 0);
                int listTop = SYUGYOU_MAPGROUP_LIST_TOP;
                int listX = (VIEW_W - 200) / 2;
                int spacing = 0;
                this.ScrollList(28, spacing, false, false);
                int extra = 0;
                int viewH = this.listViewH_;
                int linesNum = this.GetLinesNum();
                int contentH = linesNum * 28;
                if (this.numElements_ > this.numMaxViewW_ * this.numMaxViewH_)
                {
                    apdat_.DrawVerticalScroll00(g, listX + 200 + 1, listTop, 8, viewH + extra, -this.touchScroll_, contentH, viewH);
                }
                g.ClipRect(0f, (float)listTop, (float)VIEW_W, (float)this.listViewH_, true);
                if (this.view_.CheckFirstTouch(17))
                {
                    surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(32));
                }
                else
                {
                    surface.GameView.AddTouch(g, 17, listX, listTop, 200, viewH, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(1));
                }
                for (int i = 0; i < this.numElements_; i++)
                {
                    int x = listX + i % this.numMaxViewW_ * 200;
                    int y = listTop + i / this.numMaxViewW_ * 28 + this.touchScroll_;
                    if (i / this.numMaxViewW_ < this.scrollValue_ - 1 || i / this.numMaxViewW_ > this.scrollValue_ + this.numMaxViewH_ + 1)
                    {
                        continue;
                    }
                    if (i >= this.ary1_.Size())
                    {
                        continue;
                    }
                    int[] box = AppData.DrawListBox(g, x, y, 200, 28, false, false);
                    data.MapGroupData mapGroupData = (data.MapGroupData)this.ary1_.ElementAt(i);
                    g.PushFont(10);
                    TextLayout.Draw(g, mapGroupData.name_, (float)(box[0] + 6), (float)(box[1] + 14 - 1), AppData.COLOR_BLACK, 33);
                    g.PopFont();
                    apdat_.resNum_.seb[21].DrawFrame(g, (float)(box[0] + box[2] - 6 - 10), (float)(box[1] + 8), apdat_.resNum_.img, 15, -1);
                    apdat_.resNum_.seb[21].DrawFrame(g, (float)(box[0] + box[2] - 6 - 10 - 10), (float)(box[1] + 8), apdat_.resNum_.img, 23, -1);
                    apdat_.DrawNumMoneyImage(g, 21, "", mapGroupData.syugyouMoney_, "", box[0] + box[2] - 6 - 10 - 11, box[1] + 14 - 1, 0, 36);
                    // This touch uses the rectangle DrawListBox returned, not the raw cell
                    // coordinates.
                    this.AddScrollListTouch(g, box[0], box[1], box[2], box[3], listTop, viewH, i, 5);
                }
                g.PopClip();
            }
            else if (this.type_ == TYPE_SYUGYOU_CONFIRM)
            {
                int[] wnd = this.DrawFillWindow(g, "修行", 0, 0, 0);
                int rowW = HEYA_LIST_W;
                int labelW = 60;
                int valueW = rowW - labelW + 1;
                int rowH = 32;
                int charaRowH = 48;
                int rowX = wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - rowW) / 2;
                int rowY = wnd[WNDRET_TOP] + 10;
                int textColor = AppData.COLOR_BLUE;
                int[] labelBox = AppData.FillRect2(g, rowX, rowY, labelW, rowH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(210, 234, 255));
                int[] valueBox = AppData.FillRect2(g, rowX + labelW - 1, rowY, valueW, rowH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                // The marker points at the first row still needing input: the destination while
                // none is set, then the fighter row once a destination is set but no fighters are.
                if (this.value1_ == -1)
                {
                    apdat_.resCom_.seb[0].Draw(g, (float)(valueBox[0] + valueBox[2]), (float)(valueBox[1] + valueBox[3] / 2), apdat_.resCom_.img, -1);
                }
                TextLayout.Draw(g, "行き先", (float)(labelBox[0] + 2), (float)(labelBox[1] + 2), (float)(labelBox[2] - 4), (float)(labelBox[3] - 4), AppData.COLOR_BLACK, 0, 34);
                string text;
                if (this.value1_ == -1)
                {
                    text = "タッチで選択";
                    textColor = AppData.COLOR_GRAY;
                }
                else
                {
                    text = apdat_.mapgroupData_[this.value1_].name_;
                    textColor = AppData.COLOR_BLUE;
                }
                TextLayout.Draw(g, text, (float)(valueBox[0] + 2), (float)(valueBox[1] + 2), (float)(valueBox[2] - 4), (float)(valueBox[3] - 4), textColor, 0, 34);
                surface.GameView.AddTouch(g, 32, rowX, rowY, rowW, rowH, 131172, kairo.unity.surface.TouchOption.Create().Margin(10, 10, 0, 10));
                rowY += rowH - 1;
                labelBox = AppData.FillRect2(g, rowX, rowY, labelW, charaRowH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(210, 234, 255));
                valueBox = AppData.FillRect2(g, rowX + labelW - 1, rowY, valueW, charaRowH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                if (this.value1_ != -1 && this.ary1_.Size() == 0)
                {
                    apdat_.resCom_.seb[0].Draw(g, (float)(valueBox[0] + valueBox[2]), (float)(valueBox[1] + valueBox[3] / 2), apdat_.resCom_.img, -1);
                }
                TextLayout.Draw(g, "ﾌｧｲﾀｰ", (float)(labelBox[0] + 2), (float)(labelBox[1] + 2), (float)(labelBox[2] - 4), (float)(labelBox[3] - 4), AppData.COLOR_BLACK, 0, 34);
                if (this.ary1_.Size() == 0)
                {
                    TextLayout.Draw(g, "タッチで選択", (float)(valueBox[0] + 2), (float)(valueBox[1] + 2), (float)(valueBox[2] - 4), (float)(valueBox[3] - 4), AppData.COLOR_GRAY, 0, 34);
                }
                else
                {
                    for (int i = 0; i < this.ary1_.Size(); i++)
                    {
                        game.Human member = (game.Human)this.ary1_.ElementAt(i);
                        // Fighters are placed 40 pixels apart starting 40 left of centre, so three
                        // stand at -40, 0 and +40.
                        int x = valueBox[0] + valueBox[2] / 2 - 40 + i * 40;
                        int y = valueBox[1] + valueBox[3] - 4;
                        member.GetCharacter().DrawScale(g, x, y, 0, member.GetCharacter().GetSebWait(), 0, 100);
                    }
                }
                surface.GameView.AddTouch(g, 32, rowX, rowY, rowW, charaRowH, 131272, kairo.unity.surface.TouchOption.Create().Margin(10, 10, 0, 10));
                rowY += charaRowH + 4;
                labelBox = AppData.FillRect2(g, rowX, rowY, labelW, rowH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(210, 234, 255));
                valueBox = AppData.FillRect2(g, rowX + labelW - 1, rowY, valueW, rowH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                TextLayout.Draw(g, "所要時間", (float)(labelBox[0] + 2), (float)(labelBox[1] + 2), (float)(labelBox[2] - 4), (float)(labelBox[3] - 4), AppData.COLOR_BLACK, 0, 34);
                if (this.value1_ == -1)
                {
                    text = "--";
                    textColor = AppData.COLOR_GRAY;
                }
                else
                {
                    text = StringUtil.Replace("約<0>時間", java.lang.JString.ValueOf(apdat_.mapgroupData_[this.value1_].syugyouHour_));
                    textColor = AppData.COLOR_BLUE;
                }
                TextLayout.Draw(g, text, (float)(valueBox[0] + 2), (float)(valueBox[1] + 2), (float)(valueBox[2] - 4), (float)(valueBox[3] - 4), textColor, 0, 34);
                rowY += rowH - 1;
                bool canStart = false;
                labelBox = AppData.FillRect2(g, rowX, rowY, labelW, rowH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(210, 234, 255));
                valueBox = AppData.FillRect2(g, rowX + labelW - 1, rowY, valueW, rowH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                TextLayout.Draw(g, "費用", (float)(labelBox[0] + 2), (float)(labelBox[1] + 2), (float)(labelBox[2] - 4), (float)(labelBox[3] - 4), AppData.COLOR_BLACK, 0, 34);
                if (this.value1_ == -1 || this.ary1_.Size() == 0)
                {
                    TextLayout.Draw(g, "--", (float)(valueBox[0] + 2), (float)(valueBox[1] + 2), (float)(valueBox[2] - 4), (float)(valueBox[3] - 4), AppData.COLOR_GRAY, 0, 34);
                }
                else
                {
                    // The cost is the number of fighters times the map group's fee; for example, 3
                    // fighters at 500 cost 1500.
                    int cost = this.ary1_.Size() * apdat_.mapgroupData_[this.value1_].syugyouMoney_;
                    int moneyColor = 21;
                    if (apdat_.GetMoney() < cost)
                    {
                        moneyColor = 22;
                    }
                    apdat_.DrawNumMoneyImage(g, moneyColor, "", cost, "", valueBox[0] + valueBox[2] / 2, valueBox[1] + valueBox[3] / 2, 0, 34);
                    canStart = true;
                }
                rowY += rowH + 5;
                this.AddCommandButton(g, wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - 120) / 2, rowY, "修行を開始する", 0, 131372, null, canStart);
            }
            else if (this.type_ == TYPE_SYUGYOU_RESULT)
            {
                int[] wnd = this.DrawFillWindow(g, "結果報告", 0, 0, 0);
                game.Syugyou syugyou = apdat_.syugyouList_.ElementAt(this.value1_);
                if (this.page_ == 0)
                {
                    int x = wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - 200) / 2;
                    int y = wnd[WNDRET_TOP] + 17;
                    syugyou.Draw(g, x, y, 200, 59, false);
                    int[] box = AppData.FillRect2(g, x, y + 59 + 14, 200f, 93f, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString("修行結果", (float)(box[0] + box[2] / 2), (float)(box[1] + 10), 2);
                    int totalExp = 0;
                    // The total sums every entry of exp_.
                    for (int i = 0; i < syugyou.exp_.Length; i++)
                    {
                        totalExp += syugyou.exp_[i];
                    }
                    int numX = apdat_.DrawNumImage(g, 21, "", totalExp, "", box[0] + 135, box[1] + 20 + 26, 0, 1);
                    apdat_.resCom_.seb[86].DrawFrame(g, (float)(numX - 19), (float)(box[1] + 20 + 26 + 1), apdat_.resCom_.img, 0, -1);
                    apdat_.resCom_.seb[17].DrawFrame(g, (float)(box[0] + 52), (float)(box[1] + 20 + 26 - 1), apdat_.resCom_.img, 0, -1);
                    numX = apdat_.DrawNumImage(g, 21, AppData.NUM_MUL, syugyou.rewards_.Size(), "", box[0] + 135, box[1] + 20 + 52, 0, 1);
                    apdat_.DrawIconReward(g, numX - 20, box[1] + 20 + 52 - 8, 1);
                    apdat_.resCom_.seb[17].DrawFrame(g, (float)(box[0] + 52), (float)(box[1] + 20 + 52 - 1), apdat_.resCom_.img, 0, -1);
                    apdat_.resCom_.seb[8].Draw(g, (float)(box[0] + box[2] - 5), (float)(box[1] + box[3] - 5), apdat_.resCom_.img, -1);
                    surface.GameView.AddTouch(2);
                }
                else
                {
                    int rowW = 199;
                    int faceW = 44;
                    int infoW = rowW - faceW + 1;
                    int rowH = 28;
                    int rowX = wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - rowW) / 2;
                    for (int i = 0; i < 3; i++)
                    {
                        int rowY = wnd[WNDRET_TOP] + 14 + (rowH - 1) * i;
                        int[] faceBox = AppData.FillRect2(g, rowX, rowY, faceW, rowH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(210, 234, 255));
                        int[] infoBox = AppData.FillRect2(g, rowX + faceW - 1, rowY, infoW, rowH, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                        // Empty resident rows still draw their boxes; only the contents are
                        // skipped.
                        if (i >= syugyou.residents_.Size())
                        {
                            continue;
                        }
                        int[] residentData = syugyou.residentData_.ElementAt(i);
                        game.Human resident = syugyou.residents_.ElementAt(i);
                        data.Character character = resident.GetCharacter();
                        // When the first entry of a resident's data is 3, its portrait uses the
                        // damage pose.
                        if (residentData[0] == 3)
                        {
                            int damageSeb = character.GetSebDamage();
                            character.DrawBustupSeb(g, faceBox[0] + faceBox[2] / 2, faceBox[1] + faceBox[3] - 1, damageSeb, 0, true);
                        }
                        else
                        {
                            character.DrawBustup(g, faceBox[0] + faceBox[2] / 2, faceBox[1] + faceBox[3] - 1);
                        }
                        int x = infoBox[0] + 3;
                        int y = infoBox[1] + 3;
                        apdat_.resCom_.seb[40].DrawFrame(g, (float)x, (float)y, apdat_.resCom_.img, 0, -1);
                        apdat_.DrawNumImage(g, 12, "", resident.GetLevel(), "", x + 30, y, 0, 2);
                        int restExp = resident.GetNextExp(resident.GetLevel()) - (int)resident.exp_;
                        if (resident.GetLevel() >= resident.GetLevelMax())
                        {
                            restExp = -1;
                        }
                        apdat_.resCom_.seb[86].DrawFrame(g, (float)(x + 52), (float)(y + 1), apdat_.resCom_.img, 0, -1);
                        int exp = (int)resident.exp_;
                        int nextExp = resident.GetNextExp(resident.GetLevel());
                        // At the level cap the gauge is forced full at 100 of 100, and the
                        // remaining experience uses the -1 sentinel.
                        if (resident.GetLevel() >= resident.GetLevelMax())
                        {
                            exp = 100;
                            nextExp = 100;
                        }
                        apdat_.DrawGauge02(g, x + 52 + 19, y + 1, 80, exp, nextExp, 0);
                        // While lvUpFrame_ is above 0 a level-up label shows, and the burst plays
                        // with frame 20 - lvUpFrame_, so a counter falling from 20 plays it
                        // forward.
                        if (syugyou.lvUpFrame_[i] > 0)
                        {
                            apdat_.resCom_.seb[0].DrawFrame(g, (float)(x + 52 + 19 + 40), (float)y, apdat_.resCom_.img, 1, -1);
                        }
                        if (syugyou.lvUpFrame_[i] > 0)
                        {
                            int effectFrame = 20 - syugyou.lvUpFrame_[i];
                            if (effectFrame < apdat_.resCom_.seb[59].GetMaxFrame())
                            {
                                apdat_.resCom_.seb[59].DrawFrame(g, (float)(x + 52 + 19 + 40), (float)(y + 6), apdat_.resCom_.img, effectFrame, -1);
                            }
                        }
                        apdat_.resCom_.seb[29].DrawFrame(g, (float)x, (float)(y + 12), apdat_.resCom_.img, 0, -1);
                        if (restExp != -1)
                        {
                            apdat_.DrawNumImage(g, 20, "", restExp, "", x + 16, y + 12, 0, 1);
                        }
                        else
                        {
                            apdat_.resNum_.seb[20].DrawFrame(g, (float)(x + 16), (float)(y + 12), apdat_.resNum_.img, 13, -1);
                        }
                        int gainX = apdat_.DrawNumImage(g, 21, AppData.NUM_PLUS, syugyou.exp_[i], "", infoBox[0] + infoBox[2] - 3, y + 12, 0, 4);
                        apdat_.resCom_.seb[86].DrawFrame(g, (float)(gainX - 19), (float)(y + 12 + 1), apdat_.resCom_.img, 0, -1);
                    }
                    int rewardStep = 44;
                    int rewardY = wnd[WNDRET_TOP] + 104;
                    for (int i = 0; i < 3; i++)
                    {
                        int rewardX = wnd[WNDRET_LEFT] + 54 + i * rewardStep;
                        apdat_.resInterface_.seb[72].DrawFrame(g, (float)rewardX, (float)rewardY, apdat_.resInterface_.img, 0, -1);
                        if (i >= syugyou.rewards_.Size())
                        {
                            continue;
                        }
                        game.Reward reward = syugyou.rewards_.ElementAt(i);
                        // Reward types: 0 shows a fighter, 5 a fighter chest, 6 an item chest
                        // whose item type_ (2 or 3) picks its frame, and 7 a plain item.
                        if (reward.type_ == 0)
                        {
                            data.Character character = apdat_.characters_[reward.value_];
                            character.DrawPanelChara(g, rewardX + 21, rewardY + 54 - 5);
                        }
                        else if (reward.type_ == 5)
                        {
                            apdat_.resCom_.seb[159].DrawFrame(g, (float)(rewardX + 21), (float)(rewardY + 54 - 5), apdat_.resCom_.img, 18, -1);
                            g.ClipRect(0f, 0f, (float)VIEW_W, (float)(rewardY + 54 - 5 - 15), true);
                            apdat_.resCom_.seb[162].DrawFrame(g, (float)(rewardX + 21), (float)(rewardY + 54 - 5 - 15 + 8), apdat_.resCom_.img, 0, -1);
                            g.PopClip();
                        }
                        else if (reward.type_ == 6)
                        {
                            data.StageItemData item = apdat_.stageItemData_[reward.value_];
                            if (item.type_ == 2)
                            {
                                apdat_.resCom_.seb[159].DrawFrame(g, (float)(rewardX + 21), (float)(rewardY + 54 - 5), apdat_.resCom_.img, 19, -1);
                                g.ClipRect(0f, 0f, (float)VIEW_W, (float)(rewardY + 54 - 5 - 15), true);
                                item.Draw(g, rewardX + 5, rewardY + 54 - 5 - 15 + 8 - 25, 100, false);
                                g.PopClip();
                            }
                            else if (item.type_ == 3)
                            {
                                apdat_.resCom_.seb[159].DrawFrame(g, (float)(rewardX + 21), (float)(rewardY + 54 - 5), apdat_.resCom_.img, 20, -1);
                                g.ClipRect(0f, 0f, (float)VIEW_W, (float)(rewardY + 54 - 5 - 15), true);
                                item.Draw(g, rewardX + 5, rewardY + 54 - 5 - 15 + 8 - 25, 100, false);
                                g.PopClip();
                            }
                        }
                        else if (reward.type_ == 7)
                        {
                            data.StageItemData item = apdat_.stageItemData_[reward.value_];
                            item.Draw(g, rewardX + 21 - 16 + 1, rewardY + 54 - 5 - 32, 100, true);
                        }
                    }
                    // Close is enabled once IsResultFinish is true. The "もう一度" (again) button
                    // appears only when money covers the same residents at the same fee; its text
                    // is drawn by hand over an empty button, using the rectangle AddCommandButton
                    // returns.
                    int[] button = this.AddCommandButton(g, wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - 120) / 2, wnd[WNDRET_BOTTOM] - 35, "閉じる", 0, 131072, null, syugyou.IsResultFinish());
                    int againCost = syugyou.residents_.Size() * syugyou.mapgroup_.syugyouMoney_;
                    if (apdat_.GetMoney() >= againCost)
                    {
                        button = this.AddCommandButton(g, wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - 120) / 2, wnd[WNDRET_BOTTOM] + 4, "", 0, 131073, null, syugyou.IsResultFinish());
                        AppData.DrawStringBold(g, "もう一度", (float)(button[0] + 5), (float)(button[1] + button[3] / 2), Graphics.GetColorOfRGB(132, 50, 0), Graphics.GetColorOfRGB(255, 255, 255), 33, 10);
                        apdat_.DrawNumMoneyImage(g, 21, "", againCost, "", button[0] + button[2] - 5, button[1] + button[3] / 2, 0, 36);
                    }
                }
            }
            else if (this.type_ == 68)
            {
                data.HeyaData heyaData = apdat_.heyaData_[this.value1_];
                string title = StringUtil.Replace("<0>マスの部屋を選んでください", java.lang.JString.ValueOf(heyaData.size_));
                this.DrawFullScreenTitle(g, title);
                apdat_.DrawNumResearchPointImage(g, 21, "", apdat_.GetResearchPoint(), "", VIEW_W - 2, 17, 0, 4);
                int listTop = 67;
                int listX = 6;
                int spacing = 4;
                this.ScrollList(62, spacing, false, false);
                string[] tabs = new string[]
                {
                    "1マス部屋",
                    "2マス部屋"
                };
                int tabStep = 88;
                for (int tab = 0; tab < tabs.Length; tab++)
                {
                    int tabX = (VIEW_W - (tabStep * (tabs.Length - 1) + 58)) / 2 + tabStep * tab;
                    int tabY = listTop - 28 - 5;
                    int backDark = 1;
                    int col = AppData.COLOR_BLACK;
                    int colBold = AppData.COLOR_WHITE;
                    if (this.page_ == tab)
                    {
                        backDark = 0;
                        col = Graphics.GetColorOfRGB(255, 255, 255);
                        colBold = Graphics.GetColorOfRGB(132, 50, 0);
                    }
                    apdat_.resInterface_.seb[45].DrawFrame(g, (float)tabX, (float)tabY, apdat_.resInterface_.img, backDark, -1);
                    AppData.DrawStringBold(g, tabs[tab], (float)(tabX + 29), (float)(tabY + 14), colBold, col, 34, 10);
                    bool hasNew = false;
                    Vector rooms = (Vector)this.ary2_.ElementAt(tab);
                    for (int k = 0; k < rooms.Size(); k++)
                    {
                        data.HeyaData room = (data.HeyaData)rooms.ElementAt(k);
                        if (apdat_.gakkou_.GetHeyaCount(room.id_) == 0)
                        {
                            hasNew = true;
                        }
                    }
                    if (hasNew && this.update_ / 10 % 2 == 0)
                    {
                        apdat_.resCom_.seb[85].DrawFrame(g, (float)(tabX - 1), (float)(tabY + 1), apdat_.resCom_.img, 0, -1);
                    }
                    apdat_.DrawNumImage(g, 8, "", rooms.Size(), "", tabX + 58 - 1, tabY + 1, 0, 4);
                    surface.GameView.AddTouch(g, 33, tabX, tabY, 58, 28, 1114112 | tab, kairo.unity.surface.TouchOption.Create().Margin(10, 10, 20, 10));
                }
                apdat_.resInterface_.seb[45].DrawFrame(g, 0f, (float)(listTop - 5 - 4), apdat_.resInterface_.img, 2, -1);
                apdat_.DrawSebScale(g, 0, listTop - 5, apdat_.resInterface_.seb[55], 0, 240, -1);
                int extra = 0;
                int viewH = this.listViewH_;
                int linesNum = this.GetLinesNum();
                int contentH = linesNum * 66 - spacing;
                g.ClipRect(0f, (float)listTop, (float)VIEW_W, (float)this.listViewH_, true);
                if (this.view_.CheckFirstTouch(17))
                {
                    surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(32));
                }
                else
                {
                    surface.GameView.AddTouch(g, 17, listX, listTop, this.view_.GetGameWidth(), viewH, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(1));
                }
                int cellW = HEYA_LIST_W;
                int cellH = 62;
                for (int i = 0; i < this.numElements_; i++)
                {
                    if (i / this.numMaxViewW_ < this.scrollValue_ - 1 || i / this.numMaxViewW_ > this.scrollValue_ + this.numMaxViewH_ + 1)
                    {
                        continue;
                    }
                    int x = listX + i % this.numMaxViewW_ * HEYA_LIST_STEP_X;
                    int y = listTop + i / this.numMaxViewW_ * 66 + this.touchScroll_;
                    if (i >= this.ary1_.Size())
                    {
                        continue;
                    }
                    data.HeyaData room = (data.HeyaData)this.ary1_.ElementAt(i);
                    int tag = 21;
                    this.AddScrollListTouch(g, x, y, cellW, cellH, listTop, viewH, i, tag, 131072);
                    AppData.FillRect2(g, x, y, 62f, 62f, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                    int roomX = x + 1;
                    // A room is 30 pixels per cell high and centred in the 62-pixel square: size 1
                    // gives an offset of 16, size 2 an offset of 1.
                    int roomY = y + (62 - 30 * room.size_) / 2;
                    if (heyaData.size_ != room.size_)
                    {
                        g.SetRenderMode(0, 128, 127);
                    }
                    apdat_.resGakkou_.seb[room.seb_].DrawFrame(g, (float)roomX, (float)roomY, apdat_.resGakkou_.img, 1, -1);
                    if (heyaData.size_ != room.size_)
                    {
                        g.SetRenderMode(0, 255, 0);
                    }
                    int[] nameBox = AppData.FillRect2(g, x + 62 - 1, y, 155f, 21f, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                    int[] explainBox = AppData.FillRect2(g, x + 62 - 1, y + 21 - 1, 155f, 42f, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                    g.PushFont(10);
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(room.name_, (float)(nameBox[0] + 4), (float)(nameBox[1] + nameBox[3] / 2), 32);
                    int pointColor = 21;
                    // The price is in research points, coloured 22 when the balance is short.
                    if (apdat_.GetResearchPoint() < apdat_.gakkou_.GetHeyaPrice(room.id_))
                    {
                        pointColor = 22;
                    }
                    apdat_.DrawNumResearchPointImage(g, pointColor, "", apdat_.gakkou_.GetHeyaPrice(room.id_), "", nameBox[0] + nameBox[2] - 4, nameBox[1] + nameBox[3] / 2, 0, 36);
                    TextLayout.Draw(g, room.explain_, (float)(explainBox[0] + 4), (float)(explainBox[1] + 4), (float)(explainBox[2] - 8), (float)(explainBox[3] - 8), AppData.COLOR_BLACK, 2, 1);
                    string count = StringUtil.Replace("設置数:<0>ｺ", java.lang.JString.ValueOf(apdat_.gakkou_.GetHeyaCount(room.id_)));
                    g.SetColor(AppData.COLOR_BLUE);
                    // The installed count sits at the lower left and the hourly tuition (授業料 per
                    // hour) at the lower right.
                    g.DrawString(count, (float)(explainBox[0] + 4), (float)(explainBox[1] + explainBox[3] - 4), 65);
                    g.DrawString("/h", (float)(explainBox[0] + explainBox[2] - 4), (float)(explainBox[1] + explainBox[3] - 4), 68);
                    int feeX = apdat_.DrawNumMoneyImage(g, 21, "", room.GetJugyouryou(), "", explainBox[0] + explainBox[2] - 4 - 10, explainBox[1] + explainBox[3] - 4, 0, 68);
                    g.DrawString("授業料", (float)(feeX - 4), (float)(explainBox[1] + explainBox[3] - 4), 68);
                    g.PopFont();
                    // Rooms with none installed blink a new badge.
                    if (apdat_.gakkou_.GetHeyaCount(room.id_) == 0 && this.update_ / 10 % 2 == 0)
                    {
                        apdat_.resCom_.seb[45].DrawFrame(g, (float)x, (float)y, apdat_.resCom_.img, 0, -1);
                    }
                }
                g.PopClip();
                // Here the scroll bar is drawn after the list, at a fixed X near the right edge.
                if (this.numElements_ > this.numMaxViewW_ * this.numMaxViewH_)
                {
                    apdat_.DrawVerticalScroll00(g, VIEW_W - 12, listTop, 8, viewH + extra, -this.touchScroll_, contentH, viewH);
                }
            }
            else if (this.type_ == TYPE_HEYA_LEVEL_UP)
            {
                int[] wnd = this.DrawWindow6(g, "確認", 0, 0, 0);
                apdat_.DrawNumResearchPointImage(g, 21, "", apdat_.GetResearchPoint(), "", VIEW_W - 2, 17, 0, 4);
                data.HeyaData heyaData = apdat_.heyaData_[this.value1_];
                g.PushFont(10);
                g.SetColor(AppData.COLOR_WHITE);
                g.DrawString(heyaData.name_, (float)(wnd[WNDRET_LEFT] + wnd[WNDRET_WIDTH] / 2), (float)(wnd[WNDRET_TOP] + 9), 2);
                g.PopFont();
                int roomX = wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - 60) / 2;
                int roomY = wnd[WNDRET_TOP] + 29 + (60 - 30 * heyaData.size_) / 2;
                apdat_.resGakkou_.seb[heyaData.seb_].DrawFrame(g, (float)roomX, (float)roomY, apdat_.resGakkou_.img, 1, -1);
                // The stars are centred under the 60-pixel room as a row 9 + levelMax_ * 9 wide.
                // For example, levelMax_ 5 gives 54, so starX = roomX + 3.
                int starX = roomX + (60 - (9 + heyaData.levelMax_ * 9)) / 2;
                if (this.page_ == 0)
                {
                    apdat_.DrawHeyaStar(g, heyaData, starX, wnd[WNDRET_TOP] + 91);
                }
                else
                {
                    int starLevel = heyaData.level_;
                    if (this.frame_ >= 25 && this.frame_ / 5 % 2 == 0)
                    {
                        starLevel++;
                    }
                    apdat_.DrawHeyaStar(g, starLevel, heyaData.levelMax_, starX, wnd[WNDRET_TOP] + 91);
                }
                if (this.page_ == 1)
                {
                    int effectFrame = this.frame_ - 25;
                    if (effectFrame >= 0)
                    {
                        // The label rises from the room's middle to 14 pixels above the window
                        // over 10 frames while its scale eases from 100 to 200.
                        int labelY = kairo.unity.graph.Graph.Easing(roomY + 30 * heyaData.size_ / 2, wnd[WNDRET_TOP] - 14, 10, effectFrame, 80);
                        int scale = kairo.unity.graph.Graph.Easing(100, 200, 10, effectFrame, 0);
                        int alpha = kairo.unity.graph.Graph.Easing(0, 255, 0, effectFrame, 80);
                        if (alpha != 255)
                        {
                            g.SetRenderMode(1, alpha, 255 - alpha);
                        }
                        apdat_.DrawSebScale2(g, (float)(roomX + 30), (float)labelY, apdat_.resCom_.seb[0], 1, scale, null, null);
                        if (alpha != 255)
                        {
                            g.SetRenderMode(0, 255, 0);
                        }
                    }
                    int maxFrame = apdat_.resCom_.seb[59].GetMaxFrame();
                    if (effectFrame >= 0 && effectFrame < maxFrame)
                    {
                        apdat_.resCom_.seb[59].DrawFrame(g, (float)(roomX + 30), (float)(roomY + 30 * heyaData.size_ / 2), apdat_.resCom_.img, effectFrame, -1);
                    }
                }
                int[] box = AppData.FillRect2(g, wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - 200) / 2, wnd[WNDRET_TOP] + 101, 200f, 58f, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                int clipY = box[1];
                int clipH = box[3];
                if (this.page_ == 1)
                {
                    // The clip height eases from the box height to 0, and clipY moves down by half
                    // the loss, so the text collapses toward its middle. For example, clipH 20 of
                    // 58 moves clipY down 19.
                    clipH = kairo.unity.graph.Graph.Easing(box[3], 0, 15, this.frame_, 0);
                    clipY += (box[3] - clipH) / 2;
                }
                if (clipH > 0)
                {
                    // The clip is pushed only when it is smaller than the box, and popped under
                    // the same test, so the two must stay the same.
                    if (clipY != box[1] || clipH != box[3])
                    {
                        g.ClipRect((float)box[0], (float)clipY, (float)box[2], (float)clipH, true);
                    }
                    g.SetColor(AppData.COLOR_BLACK);
                    g.PushFont(10);
                    if (heyaData.level_ < heyaData.levelMax_)
                    {
                        g.DrawString("レベルアップしますか？", (float)(box[0] + box[2] / 2), (float)(box[1] + 4), 2);
                        string text = string.Empty;
                        // The text uses the first non-zero bonus field: resident limit, friend
                        // limit, stamina recovery seconds, stamina maximum; if none is set,
                        // explain_ is shown.
                        if (heyaData.bonusResidentNum_ > 0)
                        {
                            text = StringUtil.Replace("ファイターBOXの最大人数が\n<co=25,85,255><0></co>から<co=25,85,255><1></co>になります", apdat_.GetResidentLimitNum() + "\t" + (apdat_.GetResidentLimitNum() + heyaData.bonusResidentNum_));
                        }
                        else if (heyaData.bonusFriendNum_ > 0)
                        {
                            text = StringUtil.Replace("フレンドの最大人数が\n<co=25,85,255><0></co>から<co=25,85,255><1></co>になります", apdat_.GetFriendLimitNum() + "\t" + (apdat_.GetFriendLimitNum() + heyaData.bonusFriendNum_));
                        }
                        else if (heyaData.bonusStaminaKaihukuSecond_ > 0)
                        {
                            // The stamina recovery time is shown before and after, both as strings
                            // from GetTimeString.
                            int staminaRecoverySecond = apdat_.GetStaminaRecoverySecond();
                            int newRecoverySecond = apdat_.GetStaminaRecoverySecond() - heyaData.bonusStaminaKaihukuSecond_;
                            string timeString = apdat_.GetTimeString(staminaRecoverySecond);
                            string newTimeString = apdat_.GetTimeString(newRecoverySecond);
                            text = StringUtil.Replace("スタミナの回復時間が\n<co=25,85,255><0></co>から<co=25,85,255><1></co>になります", timeString + "\t" + newTimeString);
                        }
                        else if (heyaData.bonusStaminaMax_ > 0)
                        {
                            text = StringUtil.Replace("スタミナの上限が\n<co=25,85,255><0></co>から<co=25,85,255><1></co>になります", apdat_.GetStaminaMax() + "\t" + (apdat_.GetStaminaMax() + heyaData.bonusStaminaMax_));
                        }
                        else
                        {
                            text = heyaData.explain_;
                        }
                        TextLayout.Draw(g, text, (float)(box[0] + 2), (float)(box[1] + 4 + 18), (float)(box[2] - 4), (float)(box[3] - 8 - 18 - 2), AppData.COLOR_BLACK, 2, 34);
                    }
                    else
                    {
                        string text = "レベルが最大です";
                        TextLayout.Draw(g, text, (float)(box[0] + 2), (float)(box[1] + 2), (float)(box[2] - 4), (float)(box[3] - 4), AppData.COLOR_BLACK, 2, 34);
                    }
                    g.PopFont();
                    if (clipY != box[1] || clipH != box[3])
                    {
                        g.PopClip();
                    }
                }
                if (this.page_ == 1)
                {
                    clipY = box[1];
                    clipH = box[3];
                    if (this.frame_ >= 25)
                    {
                        int openFrame = this.frame_ - 25;
                        clipH = kairo.unity.graph.Graph.Easing(0, box[3], 15, openFrame, 0);
                        clipY += (box[3] - clipH) / 2;
                        if (clipY != box[1] || clipH != box[3])
                        {
                            g.ClipRect((float)box[0], (float)clipY, (float)box[2], (float)clipH, true);
                        }
                        string text = string.Empty;
                        // The result text checks more fields than the confirmation: level cap,
                        // health (bonusKenkou_) and room type_ 6 as well; explain_ is the
                        // fallback.
                        if (heyaData.bonusResidentNum_ > 0)
                        {
                            text = StringUtil.Replace("ファイターBOXの最大人数が\n<co=25,85,255><0></co>になりました!!", java.lang.JString.ValueOf(apdat_.GetResidentLimitNum() + heyaData.bonusResidentNum_));
                        }
                        else if (heyaData.bonusFriendNum_ > 0)
                        {
                            text = StringUtil.Replace("フレンドの最大人数が\n<co=25,85,255><0></co>になりました!!", java.lang.JString.ValueOf(apdat_.GetFriendLimitNum() + heyaData.bonusFriendNum_));
                        }
                        else if (heyaData.bonusLevelMax_ > 0)
                        {
                            text = StringUtil.Replace("ファイターの最大レベルが\n<co=25,85,255><0></co>アップしました!!", java.lang.JString.ValueOf(heyaData.bonusLevelMax_));
                        }
                        else if (heyaData.bonusStaminaKaihukuSecond_ > 0)
                        {
                            string timeString = apdat_.GetTimeString(apdat_.GetStaminaRecoverySecond() - heyaData.bonusStaminaKaihukuSecond_);
                            text = StringUtil.Replace("スタミナの回復時間が\n<co=25,85,255><0></co>になりました", timeString);
                        }
                        else if (heyaData.bonusStaminaMax_ > 0)
                        {
                            text = StringUtil.Replace("スタミナの上限が\n<co=25,85,255><0></co>になりました", java.lang.JString.ValueOf(apdat_.GetStaminaMax() + heyaData.bonusStaminaMax_));
                        }
                        else if (heyaData.bonusKenkou_ > 0)
                        {
                            text = "絶不調がさらに治りやすくなりました!!";
                        }
                        else if (heyaData.type_ == 6)
                        {
                            text = "アイテムショップの品ぞろえが増えました!!";
                        }
                        else
                        {
                            text = heyaData.explain_;
                        }
                        g.PushFont(10);
                        TextLayout.Draw(g, text, (float)box[0], (float)box[1], (float)box[2], (float)box[3], AppData.COLOR_BLACK, 0, 34);
                        g.PopFont();
                        if (clipY != box[1] || clipH != box[3])
                        {
                            g.PopClip();
                        }
                    }
                    // The prompt and the touch appear from frame 50 of page 1.
                    if (this.frame_ >= 50)
                    {
                        apdat_.resCom_.seb[8].Draw(g, (float)(box[0] + box[2] - 5), (float)(box[1] + box[3] - 5), apdat_.resCom_.img, -1);
                        surface.GameView.AddTouch(2);
                    }
                }
                g.PushFont(10);
                g.SetColor(AppData.COLOR_BLUE);
                g.DrawString("/h", (float)(box[0] + box[2]), (float)(box[1] - 2), 68);
                apdat_.DrawNumMoneyImage(g, 21, "", heyaData.GetJugyouryou(), "", box[0] + box[2] - 10, box[1] - 2, 0, 68);
                g.DrawString("授業料", (float)(box[0] + box[2]), (float)(box[1] - 2 - 14), 68);
                g.PopFont();
                // The button is enabled only on page 0 and its contents are drawn by hand, dimmed
                // on other pages. Below the level cap it shows the price in research points and
                // "ﾚﾍﾞﾙｱｯﾌﾟ" (level up); at the cap it shows "閉じる" (close).
                int[] button = this.AddCommandButton(g, VIEW_X + (VIEW_W - 120) / 2, wnd[WNDRET_BOTTOM] - 37, null, 0, 131072, null, this.page_ == 0);
                if (this.page_ != 0)
                {
                    g.SetRenderMode(0, 128, 127);
                }
                g.PushFont(10);
                g.SetColor(255, 255, 255);
                if (heyaData.level_ < heyaData.levelMax_)
                {
                    int pointColor = 21;
                    if (apdat_.GetResearchPoint() < apdat_.gakkou_.GetHeyaPrice(heyaData.id_))
                    {
                        pointColor = 22;
                    }
                    apdat_.DrawNumResearchPointImage(g, pointColor, "", apdat_.gakkou_.GetHeyaPrice(heyaData.id_), "", button[0] + 10, button[1] + button[3] / 2, 0, 33);
                    AppData.DrawStringBold(g, "ﾚﾍﾞﾙｱｯﾌﾟ", (float)(button[0] + button[2] - 10), (float)(button[1] + button[3] / 2), Graphics.GetColorOfRGB(132, 50, 0), Graphics.GetColorOfRGB(255, 255, 255), 36, 10);
                }
                else
                {
                    AppData.DrawStringBold(g, "閉じる", (float)(button[0] + button[2] / 2), (float)(button[1] + button[3] / 2), Graphics.GetColorOfRGB(132, 50, 0), Graphics.GetColorOfRGB(255, 255, 255), 34, 10);
                }
                g.PopFont();
                if (this.page_ != 0)
                {
                    g.SetRenderMode(0, 255, 0);
                }
            }
            else if (this.type_ == TYPE_HEYA_CONFIRM)
            {
                this.selectButtons_ = StringUtil.Split(BUTTONSTR_HAI_IIE, "\t");
                int[] wnd = this.DrawWindow6(g, "設置しますか？", 0, this.page_, this.ary1_.Size());
                apdat_.DrawNumResearchPointImage(g, 21, "", apdat_.GetResearchPoint(), "", VIEW_W - 2, 17, 0, 4);
                data.HeyaData heyaData = (data.HeyaData)this.ary1_.ElementAt(this.page_);
                g.PushFont(10);
                g.SetColor(AppData.COLOR_WHITE);
                g.DrawString(heyaData.name_, (float)(wnd[WNDRET_LEFT] + wnd[WNDRET_WIDTH] / 2), (float)(wnd[WNDRET_TOP] + 9), 2);
                g.PopFont();
                int roomX = wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - 60) / 2;
                int roomY = wnd[WNDRET_TOP] + 29 + (60 - 30 * heyaData.size_) / 2;
                apdat_.resGakkou_.seb[heyaData.seb_].DrawFrame(g, (float)roomX, (float)roomY, apdat_.resGakkou_.img, 1, -1);
                int starX = roomX + (60 - (9 + heyaData.levelMax_ * 9)) / 2;
                apdat_.DrawHeyaStar(g, heyaData, starX, wnd[WNDRET_TOP] + 91);
                int[] box = AppData.FillRect2(g, wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - 200) / 2, wnd[WNDRET_TOP] + 101, 200f, 58f, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                // When page_ is 1 the cost text collapses toward its middle, in the same way as on
                // the level-up screen.
                int clipY = box[1];
                int clipH = box[3];
                if (this.page_ == 1)
                {
                    clipH = kairo.unity.graph.Graph.Easing(box[3], 0, 15, this.frame_, 0);
                    clipY += (box[3] - clipH) / 2;
                }
                if (clipH > 0)
                {
                    if (clipY != box[1] || clipH != box[3])
                    {
                        g.ClipRect((float)box[0], (float)clipY, (float)box[2], (float)clipH, true);
                    }
                    g.SetColor(AppData.COLOR_BLACK);
                    g.PushFont(10);
                    g.DrawString("費用", (float)(box[0] + box[2] / 3), (float)(box[1] + 4 + 2), 2);
                    int pointColor = 21;
                    if (apdat_.GetResearchPoint() < apdat_.gakkou_.GetHeyaPrice(heyaData.id_))
                    {
                        pointColor = 22;
                    }
                    apdat_.DrawNumResearchPointImage(g, pointColor, "", apdat_.gakkou_.GetHeyaPrice(heyaData.id_), "", box[0] + box[2] / 3 * 2, box[1] + 4 + 2, 0, 2);
                    TextLayout.Draw(g, heyaData.explain_, (float)(box[0] + 2), (float)(box[1] + 4 + 18), (float)(box[2] - 4), (float)(box[3] - 8 - 18 - 2), AppData.COLOR_BLACK, 2, 34);
                    g.PopFont();
                    if (clipY != box[1] || clipH != box[3])
                    {
                        g.PopClip();
                    }
                }
                g.PushFont(10);
                g.SetColor(AppData.COLOR_BLUE);
                g.DrawString("/h", (float)(box[0] + box[2]), (float)(box[1] - 2), 68);
                apdat_.DrawNumMoneyImage(g, 21, "", heyaData.GetJugyouryou(), "", box[0] + box[2] - 10, box[1] - 2, 0, 68);
                g.DrawString("授業料", (float)(box[0] + box[2]), (float)(box[1] - 2 - 14), 68);
                g.PopFont();
                int buttonStep = 80;
                int buttonY = wnd[WNDRET_BOTTOM] - 37;
                for (int i = 0; i < this.selectButtons_.Length; i++)
                {
                    // The buttons are centred on VIEW_W / 2 with an 80-pixel step, so two buttons
                    // sit 40 pixels either side.
                    int cx = VIEW_W / 2 - (this.selectButtons_.Length - 1) * buttonStep / 2 + i * buttonStep;
                    this.AddCommandButtonSmallCenter(g, cx, buttonY, this.selectButtons_[i], 131072 | i, true, 0);
                }
            }
            else if (this.type_ == TYPE_HEYA_KAIHOU_CONFIRM)
            {
                this.selectButtons_ = StringUtil.Split(BUTTONSTR_HAI_IIE, "\t");
                int[] wnd = this.DrawWindow6(g, "解放しますか？", 0, 0, 0);
                apdat_.DrawNumResearchPointImage(g, 21, "", apdat_.GetResearchPoint(), "", VIEW_W - 2, 17, 0, 4);
                data.HeyaData heyaData = apdat_.heyaData_[this.value1_];
                g.PushFont(10);
                g.SetColor(AppData.COLOR_WHITE);
                g.DrawString(heyaData.name_, (float)(wnd[WNDRET_LEFT] + wnd[WNDRET_WIDTH] / 2), (float)(wnd[WNDRET_TOP] + 9), 2);
                g.PopFont();
                int roomX = wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - 60) / 2;
                int roomY = wnd[WNDRET_TOP] + 29 + (60 - 30 * heyaData.size_) / 2;
                apdat_.resGakkou_.seb[heyaData.seb_].DrawFrame(g, (float)roomX, (float)roomY, apdat_.resGakkou_.img, 1, -1);
                int starX = roomX + (60 - (9 + heyaData.levelMax_ * 9)) / 2;
                apdat_.DrawHeyaStar(g, heyaData, starX, wnd[WNDRET_TOP] + 91);
                int[] box = AppData.FillRect2(g, wnd[WNDRET_LEFT] + (wnd[WNDRET_WIDTH] - 200) / 2, wnd[WNDRET_TOP] + 101, 200f, 58f, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                int clipY = box[1];
                int clipH = box[3];
                if (this.page_ == 1)
                {
                    clipH = kairo.unity.graph.Graph.Easing(box[3], 0, 15, this.frame_, 0);
                    clipY += (box[3] - clipH) / 2;
                }
                if (clipH > 0)
                {
                    if (clipY != box[1] || clipH != box[3])
                    {
                        g.ClipRect((float)box[0], (float)clipY, (float)box[2], (float)clipH, true);
                    }
                    g.SetColor(AppData.COLOR_BLACK);
                    g.PushFont(10);
                    g.DrawString("費用", (float)(box[0] + box[2] / 3), (float)(box[1] + 4 + 2), 2);
                    int pointColor = 21;
                    if (apdat_.GetResearchPoint() < apdat_.gakkou_.GetHeyaPrice(heyaData.id_))
                    {
                        pointColor = 22;
                    }
                    apdat_.DrawNumResearchPointImage(g, pointColor, "", apdat_.gakkou_.GetHeyaPrice(heyaData.id_), "", box[0] + box[2] / 3 * 2, box[1] + 4 + 2, 0, 2);
                    TextLayout.Draw(g, heyaData.explain_, (float)(box[0] + 2), (float)(box[1] + 4 + 18), (float)(box[2] - 4), (float)(box[3] - 8 - 18 - 2), AppData.COLOR_BLACK, 2, 34);
                    g.PopFont();
                    if (clipY != box[1] || clipH != box[3])
                    {
                        g.PopClip();
                    }
                }
                g.PushFont(10);
                g.SetColor(AppData.COLOR_BLUE);
                g.DrawString("/h", (float)(box[0] + box[2]), (float)(box[1] - 2), 68);
                apdat_.DrawNumMoneyImage(g, 21, "", heyaData.GetJugyouryou(), "", box[0] + box[2] - 10, box[1] - 2, 0, 68);
                g.DrawString("授業料", (float)(box[0] + box[2]), (float)(box[1] - 2 - 14), 68);
                g.PopFont();
                int buttonStep = 80;
                int buttonY = wnd[WNDRET_BOTTOM] - 37;
                for (int i = 0; i < this.selectButtons_.Length; i++)
                {
                    int cx = VIEW_W / 2 - (this.selectButtons_.Length - 1) * buttonStep / 2 + i * buttonStep;
                    this.AddCommandButtonSmallCenter(g, cx, buttonY, this.selectButtons_[i], 131072 | i, true, 0);
                }
            }
            else if (this.type_ == TYPE_RECYCLE_SHOP_TOP)
            {
                this.DrawFullScreenTitle(g, "リサイクルショップ");
                int boxW = 105;
                int boxH = 64;
                int stepX = boxW + 5;
                int stepY = boxH + 5;
                // Two 105-pixel boxes with a 5-pixel gap span 215, centred horizontally; the two
                // rows are centred between 34 and the bottom strip in the same way.
                int startX = (VIEW_W - (stepX * 2 - (stepX - boxW))) / 2;
                int startY = 34 + (VIEW_H - 46 - 34 - 2 - stepY * 2 + (stepY - boxH)) / 2;
                int[] rankFrames = new int[]
                {
                    2,
                    3,
                    4,
                    5
                };
                int[] eventIds = new int[]
                {
                    57,
                    58,
                    59,
                    60
                };
                for (int i = 0; i < 4; i++)
                {
                    int x = startX + i % 2 * stepX;
                    int y = startY + i / 2 * stepY;
                    bool opened = apdat_.CheckAlreadyEvent(eventIds[i]);
                    int[] box = AppData.DrawMenuBox(g, x, y, boxW, boxH, false, !opened);
                    int colBold = AppData.COLOR_WHITE;
                    int col = AppData.COLOR_BLACK;
                    if (!opened)
                    {
                        colBold = Graphics.GetColorOfRGB(132, 50, 0);
                        col = AppData.COLOR_WHITE;
                        apdat_.resCom_.seb[108].DrawFrame(g, (float)(box[0] + 46), (float)(box[1] + 15), apdat_.resCom_.img, 0, -1);
                        g.SetColor(AppData.COLOR_WHITE);
                        int rank = apdat_.eventData_[eventIds[i]].termsScript_[0][2];
                        string s = StringUtil.Replace("ランク<0>で解放", java.lang.JString.ValueOf(rank));
                        AppData.DrawStringBold(g, s, (float)(box[0] + box[2] / 2), (float)(box[1] + 41), col, colBold, 2, 10);
                    }
                    else
                    {
                        AppData.DrawStringBold(g, "ショップ", (float)(box[0] + box[2] / 2), (float)(box[1] + 41), col, colBold, 2);
                        // An open shop shows its rank badge (frames 2 to 5) and a second sprite,
                        // both at double scale.
                        apdat_.DrawSebScale2(g, (float)(box[0] + 23), (float)(box[1] + 13), apdat_.resCom_.seb[32], rankFrames[i], 200, null, null);
                        apdat_.DrawSebScale2(g, (float)(box[0] + 23 + 20), (float)(box[1] + 13 + 2), apdat_.resCom_.seb[38], 0, 200, null, null);
                    }
                    if (opened)
                    {
                        surface.GameView.AddTouch(g, 32, box[0], box[1], box[2], box[3], 131072 | i);
                    }
                }
            }
            else if (this.type_ == TYPE_RECYCLE_SHOP)
            {
                this.DrawFullScreenTitle(g, "何と交換しますか？");
                int listTop = RECYCLE_SHOP_LIST_TOP;
                int listX = (VIEW_W - 200) / 2;
                int spacing = 2;
                this.ScrollList(44, spacing, false, false);
                string[] tabs = new string[]
                {
                    "ﾌｧｲﾀｰ",
                    "スキル",
                    "能力"
                };
                int tabStep = 79;
                for (int tab = 0; tab < tabs.Length; tab++)
                {
                    int tabX = (VIEW_W - (tabStep * (tabs.Length - 1) + 58)) / 2 + tabStep * tab;
                    int tabY = listTop - 28 - 5;
                    int backDark = 1;
                    int col = AppData.COLOR_BLACK;
                    int colBold = AppData.COLOR_WHITE;
                    if (this.page_ == tab)
                    {
                        backDark = 0;
                        col = Graphics.GetColorOfRGB(255, 255, 255);
                        colBold = Graphics.GetColorOfRGB(132, 50, 0);
                    }
                    apdat_.resInterface_.seb[45].DrawFrame(g, (float)tabX, (float)tabY, apdat_.resInterface_.img, backDark, -1);
                    g.PushFont(10);
                    g.SetColor(col);
                    g.DrawStringBold(tabs[tab], (float)(tabX + 29), (float)(tabY + 14), colBold, 34);
                    g.PopFont();
                    Vector entries = (Vector)this.ary2_.ElementAt(tab);
                    apdat_.DrawNumImage(g, 8, "", entries.Size(), "", tabX + 58 - 1, tabY + 1, 0, 4);
                    surface.GameView.AddTouch(g, 33, tabX, tabY, 58, 28, 1114112 | tab, kairo.unity.surface.TouchOption.Create().Margin(10, 10, 20, 10));
                }
                apdat_.resInterface_.seb[45].DrawFrame(g, 0f, (float)(listTop - 5 - 4), apdat_.resInterface_.img, 2, -1);
                apdat_.DrawSebScale(g, 0, listTop - 5, apdat_.resInterface_.seb[55], 0, 240, -1);
                int extra = 0;
                int viewH = this.listViewH_;
                int linesNum = this.GetLinesNum();
                int contentH = linesNum * 46 - spacing;
                if (this.numElements_ > this.numMaxViewW_ * this.numMaxViewH_)
                {
                    apdat_.DrawVerticalScroll00(g, listX + 200 + 1, listTop, 8, viewH + extra, -this.touchScroll_, contentH, viewH);
                }
                g.ClipRect(0f, (float)listTop, (float)VIEW_W, (float)this.listViewH_, true);
                if (this.view_.CheckFirstTouch(17))
                {
                    surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(32));
                }
                else
                {
                    surface.GameView.AddTouch(g, 17, listX, listTop, 200, viewH, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(1));
                }
                for (int i = 0; i < this.numElements_; i++)
                {
                    int x = listX + i % this.numMaxViewW_ * 200;
                    int y = listTop + i / this.numMaxViewW_ * 46 + this.touchScroll_;
                    if (i / this.numMaxViewW_ < this.scrollValue_ - 1 || i / this.numMaxViewW_ > this.scrollValue_ + this.numMaxViewH_ + 1)
                    {
                        continue;
                    }
                    if (i >= this.ary1_.Size())
                    {
                        continue;
                    }
                    if (this.page_ == 0)
                    {
                        data.Character character = (data.Character)this.ary1_.ElementAt(i);
                        int[] box = AppData.FillRect2(g, x + 42 - 4, y, 158f, 44f, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                        this.DrawCharacterInfo(g, character, box[0] + 3, box[1] + 3, box[2] - 6, box[3]);
                        this.DrawCharaBox01(g, x, y, character, false);
                    }
                    else if (this.page_ == 1)
                    {
                        data.StageItemData item = (data.StageItemData)this.ary1_.ElementAt(i);
                        int[] box = AppData.FillRect2(g, x + 42 - 4, y, 158f, 44f, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                        apdat_.resInterface_.seb[110].DrawFrame(g, (float)x, (float)y, apdat_.resInterface_.img, 5, -1);
                        item.Draw(g, x + 6, y + 6, 100, true);
                        g.PushFont(9);
                        g.SetColor(AppData.COLOR_BLUE);
                        g.DrawString(item.name_, (float)(box[0] + 6), (float)(box[1] + 4));
                        data.AttackMotionData motion = apdat_.attackMotionData_[item.skill_];
                        // Skill rows show the skill's motion description and ability rows the
                        // ability's, both wrapped into the info box under the item name.
                        TextLayout.Draw(g, motion.explain_, (float)(box[0] + 6), (float)(box[1] + 4 + 12 + 1), (float)(box[2] - 12), (float)(box[3] - 4 - 12 - 4), AppData.COLOR_BLACK, 3, 1);
                        g.PopFont();
                    }
                    else if (this.page_ == 2)
                    {
                        data.StageItemData item = (data.StageItemData)this.ary1_.ElementAt(i);
                        int[] box = AppData.FillRect2(g, x + 42 - 4, y, 158f, 44f, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                        apdat_.resInterface_.seb[110].DrawFrame(g, (float)x, (float)y, apdat_.resInterface_.img, 5, -1);
                        item.Draw(g, x + 6, y + 6, 100, true);
                        g.PushFont(9);
                        g.SetColor(AppData.COLOR_BLUE);
                        g.DrawString(item.name_, (float)(box[0] + 6), (float)(box[1] + 4));
                        data.NouryokuData nouryokuData = apdat_.nouryokuData_[item.nouryoku_];
                        TextLayout.Draw(g, nouryokuData.GetExcplain(), (float)(box[0] + 6), (float)(box[1] + 4 + 12 + 1), (float)(box[2] - 12), (float)(box[3] - 4 - 12 - 4), AppData.COLOR_BLACK, 3, 1);
                        g.PopFont();
                    }
                    this.AddScrollListTouch(g, x, y, 200, 44, listTop, viewH, i, 21);
                }
                g.PopClip();
                // The footer frame is frame 1 of the panel sprite, sized from its bounding
                // rectangle and centred vertically in the bottom strip.
                int termW = apdat_.resInterface_.seb[70].GetBoundingRect(1)[2];
                int termH = apdat_.resInterface_.seb[70].GetBoundingRect(1)[3];
                int termX = 45;
                int termY = VIEW_H - 46 + (46 - termH) / 2;
                apdat_.resInterface_.seb[70].DrawFrame(g, (float)termX, (float)termY, apdat_.resInterface_.img, 1, -1);
                g.SetColor(AppData.COLOR_WHITE);
                g.PushFont(9);
                string term = StringUtil.Replace(AppData.RECYCLE_KOUKAN_TERM_STRING[this.page_], java.lang.JString.ValueOf(AppData.RECYCLE_KOUKAN_TERM_VALUE[this.value1_]));
                g.DrawString(term, (float)(termX + termW / 2), (float)(termY + termH / 2), 34);
                g.PopFont();
            }
            else if (this.type_ == TYPE_ITEM_RECYCLE_LIST)
            {
                g.PushFont(10);
                TextLayout.Draw(g, "交換するアイテムを\n選択してください", (float)(VIEW_W / 2), 4f, AppData.COLOR_WHITE, 2);
                g.PopFont();
                int listTop = 34;
                int listX = (VIEW_W - 200 * this.numMaxViewW_) / 2;
                int spacing = 2;
                this.ScrollList(36, spacing, false, false);
                int extra = 0;
                int viewH = this.listViewH_;
                int linesNum = this.GetLinesNum();
                int contentH = linesNum * 38 - spacing;
                if (this.numElements_ > this.numMaxViewW_ * this.numMaxViewH_)
                {
                    apdat_.DrawVerticalScroll00(g, listX + 200 * this.numMaxViewW_ + 1, listTop, 8, viewH + extra, -this.touchScroll_, contentH, viewH);
                }
                g.ClipRect(0f, (float)listTop, (float)VIEW_W, (float)this.listViewH_, true);
                if (this.view_.CheckFirstTouch(17))
                {
                    surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(32));
                }
                else
                {
                    surface.GameView.AddTouch(g, 17, listX, listTop, this.view_.GetGameWidth(), viewH, 0, kairo.unity.surface.TouchOption.Drag(1, 1).Flag(1));
                }
                for (int i = 0; i < this.numElements_; i++)
                {
                    if (i / this.numMaxViewW_ < this.scrollValue_ - 1 || i / this.numMaxViewW_ > this.scrollValue_ + this.numMaxViewH_ + 1)
                    {
                        continue;
                    }
                    int x = listX + i % this.numMaxViewW_ * 200;
                    int y = listTop + i / this.numMaxViewW_ * 38 + this.touchScroll_;
                    if (i >= this.ary1_.Size())
                    {
                        continue;
                    }
                    data.StageItemData item = (data.StageItemData)this.ary1_.ElementAt(i);
                    int[] iconBox = AppData.FillRect3(g, x, y, 36f, 36f, AppData.COLOR_BLUE, AppData.COLOR_AQUA, AppData.COLOR_WHITE);
                    int[] infoBox = AppData.FillRect2(g, x + 36 - 1, y, 164f, 36f, Graphics.GetColorOfRGB(102, 164, 193), Graphics.GetColorOfRGB(239, 250, 255));
                    item.Draw(g, iconBox[0] + 3, iconBox[1] + 3, 100, true);
                    g.PushFont(10);
                    g.SetColor(AppData.COLOR_BLACK);
                    g.DrawString(item.name_, (float)(infoBox[0] + 4), (float)(infoBox[1] + infoBox[3] / 2), 32);
                    apdat_.resNum_.seb[20].DrawFrame(g, (float)(infoBox[0] + 115), (float)(infoBox[1] + 13), apdat_.resNum_.img, 23, -1);
                    // Each row shows the chosen count right-aligned before a separator glyph, and
                    // the stock after it.
                    apdat_.DrawNumImage(g, 21, "", this.list1_[i], "", infoBox[0] + 115 - 2, infoBox[1] + 13, 0, 4);
                    apdat_.DrawNumImage(g, 20, "", item.GetStock(), "", infoBox[0] + 115 + 10, infoBox[1] + 13, 0, 1);
                    if (this.select_ == i)
                    {
                        surface.GameView.AddTouch(g, 21, infoBox[0] + 115 - 25 - 48, infoBox[1], 36, 36, 131072 | i, kairo.unity.surface.TouchOption.Create().ExtendValues(65552));
                        surface.GameView.AddTouch(g, 20, infoBox[0] + 115 - 25 + 10 + 48 - 2, infoBox[1], 36, 36, 131072 | i, kairo.unity.surface.TouchOption.Create().ExtendValues(65554));
                    }
                    g.PopFont();
                    this.AddScrollListTouch(g, x, y, 200, 36, listTop, viewH, i, 5, 131072);
                }
                g.PopClip();
                int frameX = 18;
                int frameY = VIEW_H - 46 - 29 + 3;
                apdat_.resInterface_.seb[70].DrawFrame(g, (float)frameX, (float)frameY, apdat_.resInterface_.img, 0, -1);
                int selectedCount = 0;
                for (int i = 0; i < this.list1_.Length; i++)
                {
                    selectedCount += this.list1_[i];
                }
                // remaining is the required total minus the counts chosen; for example, 5 required
                // and 3 chosen gives "あと2個選んでください" (choose 2 more).
                int remaining = AppData.RECYCLE_KOUKAN_TERM_VALUE[this.value1_] - selectedCount;
                string message = "交換する";
                if (remaining > 0)
                {
                    message = StringUtil.Replace("あと<0>個選んでください", java.lang.JString.ValueOf(remaining));
                }
                AppData.DrawString(g, message, (float)(frameX + 12), (float)(VIEW_H - 46 - 25 + 6), AppData.COLOR_WHITE, 1, 10);
                this.AddCommandButton(g, VIEW_W / 2 + 33, VIEW_H - 46 - 29, "決定", 1, 786434, null, remaining == 0);
                int descX = 45;
                int descY = VIEW_H - 46 + 1;
                int[] desc = apdat_.DrawBox(g, descX, descY, VIEW_W - 90, 44, Graphics.GetColorOfRGB(234, 249, 255));
                if (this.select_ >= 0 && this.select_ < this.ary1_.Size())
                {
                    g.PushFont(8);
                    // value2_ 0 describes skill items and 1 ability items.
                    if (this.value2_ == 0)
                    {
                        data.StageItemData selected = (data.StageItemData)this.ary1_.ElementAt(this.select_);
                        data.AttackMotionData motion = apdat_.attackMotionData_[selected.skill_];
                        g.SetColor(AppData.COLOR_BLUE);
                        g.DrawString(selected.name_, (float)(desc[0] + 3), (float)(desc[1] + 3));
                        TextLayout.Draw(g, motion.explain_, (float)(desc[0] + 3), (float)(desc[1] + 3 + 11), (float)(desc[2] - 6), 22f, AppData.COLOR_BLACK, 3, 1);
                        g.PopFont();
                    }
                    else if (this.value2_ == 1)
                    {
                        data.StageItemData selected = (data.StageItemData)this.ary1_.ElementAt(this.select_);
                        data.NouryokuData nouryokuData = apdat_.nouryokuData_[selected.nouryoku_];
                        g.SetColor(AppData.COLOR_BLUE);
                        g.DrawString(selected.name_, (float)(desc[0] + 3), (float)(desc[1] + 3));
                        TextLayout.Draw(g, nouryokuData.GetExcplain(), (float)(desc[0] + 3), (float)(desc[1] + 3 + 11), (float)(desc[2] - 6), 22f, AppData.COLOR_BLACK, 3, 1);
                        g.PopFont();
                    }
                }
            }
            else if (this.type_ == TYPE_SKIP_SETSUMEI)
            {
                bool fading = this.feedInFrame_ < 3;
                int alpha = 255;
                if (fading)
                {
                    alpha = 0 + (int)(this.feedInFrame_ * 85f);
                    if (alpha > 255)
                    {
                        alpha = 255;
                    }
                }
                if (fading)
                {
                    g.SetRenderMode(1, alpha, 255 - alpha);
                }
                int flags = WNDFLAG_BOX;
                int[] wnd = this.DrawWindow(g, 240, 200, null, 13, 14, 42, 0, flags);
                if (fading)
                {
                    g.SetRenderMode(1, alpha, 255 - alpha);
                }
                g.SetColor(AppData.COLOR_WHITE);
                g.DrawStringBold("ファイターパス", (float)(wnd[WNDRET_BOX_LEFT] + wnd[WNDRET_BOX_WIDTH] / 2), (float)(wnd[WNDRET_BOX_TOP] + 15), AppData.COLOR_BLACK, 2);
                data.Character present = null;
                for (int i = 0; i < apdat_.characters_.Length; i++)
                {
                    if (apdat_.characters_[i] == null)
                    {
                        continue;
                    }
                    if (!apdat_.characters_[i].Check(1024))
                    {
                        continue;
                    }
                    present = apdat_.characters_[i];
                }
                // The three features listed are fast-forward on long press in battle, no ads, and
                // the named rare fighter as a present.
                string features = StringUtil.Replace("バトルの長押し早送り機能\n広告の表示カット\nﾚｱﾌｧｲﾀｰ「<0>」ﾌﾟﾚｾﾞﾝﾄ", present.name_);
                TextLayout.Draw(g, features, (float)(wnd[WNDRET_BOX_LEFT] + 4), (float)(wnd[WNDRET_BOX_TOP] + 44), (float)(wnd[WNDRET_BOX_WIDTH] - 8), 56f, Graphics.GetColorOfRGB(0, 150, 255), 8, 2);
                TextLayout.Draw(g, "一度の購入でずっと使えるよ", (float)(wnd[WNDRET_BOX_LEFT] + 4), (float)(wnd[WNDRET_BOX_TOP] + 117), (float)(wnd[WNDRET_BOX_WIDTH] - 8), 12f, AppData.COLOR_BLACK, 0, 2);
                this.AddCommandButton(g, VIEW_X + (VIEW_W - 120) / 2, wnd[WNDRET_BOTTOM] - 35, "購入する", 0, 131072);
                if (fading)
                {
                    g.SetRenderMode(0, 255, 0);
                }
            }
        }
    }
}
