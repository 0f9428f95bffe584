/*
 * Parses tab-separated table rows into record objects: Character holds a creature's fixed stats,
 * display settings and drop and attack odds, and EventData holds condition and action scripts as
 * integer arrays. A Character is filled from one row by Load, which also fetches the main.AppData
 * singleton into a static field that all later drawing and motion lookups read. At run time only
 * state_ changes: NewGame resets it, and Serialize and Deserialize persist just that one value.
 * Drawing flows from the bust-up and panel helpers through the Draw overloads down to
 * DrawSebScale, which places a shadow and up to four sprite layers. Weighted picks for drops and
 * attack motions walk cumulative percentages against a caller-supplied roll.
 */
using UnityEngine;

namespace data
{
	public class Character : BaseData
	{
		public const int				TYPE_HUMAN					= 0;
		public const int				TYPE_HUMAN_SP_NASHSI		= 1;
		public const int				TYPE_SLIME					= 2;
		public const int				TYPE_DRAGON					= 3;
		public const int				TYPE_DONT_MOVE				= 4;
		public const int				TYPE_TSUCHINOKO				= 5;
		public const int				TYPE_FLYING					= 6;

		public const int				STATE_UNFINDED				= 0;
		public const int				STATE_FINDED				= 1;

		/// <summary>
		/// Bit masks for flag_, so several may be combined in one row value; RESIDENT_HISYO below
		/// is not a mask but a separate negative marker value.
		/// </summary>
		public const int				FLAG_INIT_FIND				= 0x0001;
		public const int				FLAG_INIT_RESIDENT			= 0x0002;
		public const int				FLAG_RESIDENT				= 0x0004;
		public const int				FLAG_DONT_DASH				= 0x0008;
		public const int				FLAG_DONT_THROWN			= 0x0010;
		public const int				FLAG_JUMP					= 0x0020;
		public const int				FLAG_DONT_KOUGEKI			= 0x0040;
		public const int				FLAG_TAKARABAKO				= 0x0080;
		public const int				FLAG_TAKARABAKO_NG			= 0x0100;
		public const int				FLAG_METARU_SURAIMU			= 0x0200;
		public const int				FLAG_PRESENT				= 0x0400;
		public const int				RESIDENT_HISYO				= -2;

		/// <summary>
		/// Column indexes into each dropReward_ row, followed by the values that the REWARD_TYPE
		/// column can hold.
		/// </summary>
		public const int				REWARD_PERCENT				= 0;
		public const int				REWARD_TYPE					= 1;
		public const int				REWARD_VALUE				= 2;
		public const int				REWARD_TYPE_NONE			= 0;
		public const int				REWARD_TYPE_COINS			= 1;
		public const int				REWARD_TYPE_TAKARABAKO		= 2;

		public const int				BODY_SIZE_SMALL				= 0;
		public const int				BODY_SIZE_NORMAL			= 1;
		public const int				BODY_SIZE_LARGE				= 2;
		public const int				BODY_SIZE_VERY_LARGE		= 3;
		
		/// <summary>
		/// Indexes accepted by GetParam; PARAM_END is one past the last stat and, like any other
		/// unknown index, makes GetParam return 0.
		/// </summary>
		public const int				PARAM_HP					= 0;
		public const int				PARAM_MP					= 1;
		public const int				PARAM_POWER					= 2;
		public const int				PARAM_DEFENCE				= 3;
		public const int				PARAM_CHIRYOKU				= 4;
		public const int				PARAM_SPEED					= 5;
		public const int				PARAM_COST					= 6;
		public const int				PARAM_END					= 7;

		/// <summary>
		/// Display labels in PARAM_* order, so PARAM_NAME[PARAM_POWER] labels the value from
		/// GetPower.
		/// </summary>
		public static readonly string[] PARAM_NAME = { "HP", "MP", "攻撃", "防御", "知性", "素早さ", "装備ｺｽﾄ" };

		public const int				STAR_MIN					= 1;
		public const int				STAR_MAX					= 10;
		
		public const int				CHARA_HISYO					= 0;
		public const int				CHARA_PANPUKIN				= 1;
		
		/// <summary>
		/// Column indexes into each attack-motion row: the weight for random selection and the
		/// attack motion id.
		/// </summary>
		public const int				MOTION_PERCENT				= 0;
		public const int				MOTION_ID					= 1;


		/// <summary>
		/// Static and shared by every Character; Load sets it on first use, so the draw and motion
		/// methods need at least one Load to have run.
		/// </summary>
		public static main.AppData apdat_;
		public int 		sort_;
		public string name_;
		public int type_;
		public int kosei_;
		public int motion_;
		public int element_;
		public int star_;
		public int levelMax_;
		public int levelInit_;
		public int lvTableIndex_;
		public int gouseiExp_;
		public int gouseiPrice_;
		public int price_;
		public int hpInit_;
		public int hpMax_;
		public int mpInit_;
		public int mpMax_;
		public int powerInit_;
		public int powerMax_;
		public int defenceInit_;
		public int defenceMax_;
		public int speedInit_;
		public int speedMax_;
		public int chiryokuInit_;
		public int chiryokuMax_;
		public int costInit_;
		public int costMax_;
		public int critical_;
		public int knockbackPiyoPiyo_;
		/// <summary>
		/// Parsed from a single column by AppData.GetIntArray; each dropReward_ row is read through
		/// the REWARD_* column indexes.
		/// </summary>
		public int[] specialMotion_;
		public int[][] dropReward_;
		/// <summary>
		/// Texture index that replaces layer 2's image in Draw; -1 means layer 2 is not drawn at
		/// all.
		/// </summary>
		public int body_;
		/// <summary>
		/// Index into the common shadow sprites; -1 disables the shadow in every draw path.
		/// </summary>
		public int shadow_;
		public int jumpHeight_;
		public int sky_;
		public int scale_;
		public int bodySize_;
		public int weight_;
		/// <summary>
		/// When not -1, the bust-up and panel views draw a common character image selected by this
		/// value instead of the layered body sprites.
		/// </summary>
		public int talk_;
		public int height_;
		public int bustupY_;
		public int panelY_;
		/// <summary>
		/// One of STATE_UNFINDED or STATE_FINDED; the only field written by Serialize, everything
		/// else comes from the table row.
		/// </summary>
		public int state_;
		

		public Character()
		{
		}
		/// <summary>
		/// no becomes sort_, the ordering key, which is kept separate from the id_ read out of the
		/// row itself.
		/// </summary>
		public Character(int no, string src)
		{
			sort_ = no;
			Load(src);
		}
		
		/// <summary>
		/// Resets state first so any state from a previous game is cleared, then marks the
		/// character found at once if FLAG_INIT_FIND is set on this row.
		/// </summary>
		public void NewGame()
		{
			ChangeState(STATE_UNFINDED);
			if (Check(FLAG_INIT_FIND)) {
				ChangeState(STATE_FINDED);
			}
		}
		
		/// <summary>
		/// Reads 43 tab-separated columns in a fixed order (00 to 42, marked beside each field);
		/// idx advances one column per field, so inserting or reordering a column shifts every
		/// later field, and a row with fewer than 43 columns fails with an out-of-range index.
		/// </summary>
		public void Load(string src)
		{
			if (apdat_ == null) {
				apdat_ = main.AppData.GetInstance();
			}
			int idx = 0;
			string[] s = kairo.unity.util.StringUtil.Split(src, "\t");
			
			id_						//00
				= java.lang.JInteger.ParseInt(s[idx++]);
			name_					//01
				= s[idx++];
			type_					//02
				= java.lang.JInteger.ParseInt(s[idx++]);
			motion_					//03
				= java.lang.JInteger.ParseInt(s[idx++]);
			kosei_					//04
				= java.lang.JInteger.ParseInt(s[idx++]);
			element_				//05
				= java.lang.JInteger.ParseInt(s[idx++]);
			star_					//06
				= java.lang.JInteger.ParseInt(s[idx++]);
			levelMax_				//07
				= java.lang.JInteger.ParseInt(s[idx++]);
			levelInit_				//08
				= java.lang.JInteger.ParseInt(s[idx++]);
			lvTableIndex_			//09
				= java.lang.JInteger.ParseInt(s[idx++]);
			gouseiExp_				//10
				= java.lang.JInteger.ParseInt(s[idx++]);
			gouseiPrice_			//11
				= java.lang.JInteger.ParseInt(s[idx++]);
			price_					//12
				= java.lang.JInteger.ParseInt(s[idx++]);
			hpInit_					//13
				= java.lang.JInteger.ParseInt(s[idx++]);
			hpMax_					//14
				= java.lang.JInteger.ParseInt(s[idx++]);
			mpInit_					//15
				= java.lang.JInteger.ParseInt(s[idx++]);
			mpMax_					//16
				= java.lang.JInteger.ParseInt(s[idx++]);
			powerInit_				//17
				= java.lang.JInteger.ParseInt(s[idx++]);
			powerMax_				//18
				= java.lang.JInteger.ParseInt(s[idx++]);
			defenceInit_			//19
				= java.lang.JInteger.ParseInt(s[idx++]);
			defenceMax_				//20
				= java.lang.JInteger.ParseInt(s[idx++]);
			speedInit_				//21
				= java.lang.JInteger.ParseInt(s[idx++]);
			speedMax_				//22
				= java.lang.JInteger.ParseInt(s[idx++]);
			chiryokuInit_			//23
				= java.lang.JInteger.ParseInt(s[idx++]);
			chiryokuMax_			//24
				= java.lang.JInteger.ParseInt(s[idx++]);
			costInit_				//25
				= java.lang.JInteger.ParseInt(s[idx++]);
			costMax_				//26
				= java.lang.JInteger.ParseInt(s[idx++]);
			critical_				//27
				= java.lang.JInteger.ParseInt(s[idx++]);
			knockbackPiyoPiyo_		//28
				= java.lang.JInteger.ParseInt(s[idx++]);
			specialMotion_			//29
				= main.AppData.GetIntArray(s[idx++]);
			dropReward_				//30
				= main.AppData.GetInt2Array(s[idx++]);
			body_					//31
				= java.lang.JInteger.ParseInt(s[idx++]);
			shadow_					//32
				= java.lang.JInteger.ParseInt(s[idx++]);
			jumpHeight_				//33
				= java.lang.JInteger.ParseInt(s[idx++]);
			sky_					//34
				= java.lang.JInteger.ParseInt(s[idx++]);
			scale_					//35
				= java.lang.JInteger.ParseInt(s[idx++]);
			bodySize_				//36
				= java.lang.JInteger.ParseInt(s[idx++]);
			weight_					//37
				= java.lang.JInteger.ParseInt(s[idx++]);
			talk_					//38
				= java.lang.JInteger.ParseInt(s[idx++]);
			height_					//39
				= java.lang.JInteger.ParseInt(s[idx++]);
			bustupY_				//40
				= java.lang.JInteger.ParseInt(s[idx++]);
			panelY_					//41
				= java.lang.JInteger.ParseInt(s[idx++]);
			// The last column fills the flag bits that Check and IsRare test against the FLAG_*
			// masks.
			flag_					//42
				= java.lang.JInteger.ParseInt(s[idx++]);

		}
		
		public void ChangeState(int state)
		{
			state_ = state;
		}
		
		/// <summary>
		/// Writes state_ as a short; Deserialize must read the same single short in the same
		/// position of the stream, so adding fields here means changing both.
		/// </summary>
		public void Serialize(java.io.OutputStream os)
		{
			kairo.unity.util.StreamUtil.WriteShort(os, (short)state_);
		}
		public void Deserialize(java.io.InputStream stream)
		{
			state_ = kairo.unity.util.StreamUtil.ReadShort(stream);
		}
		
		/// <summary>
		/// Pushes a clip of width 240 and height y and pops it before returning; the common image
		/// gets a fixed +12 vertical offset, while the body is drawn in its wait pose shifted by
		/// bustupY_.
		/// </summary>
		public void DrawBustup(kairo.unity.ui.Graphics g, int x, int y)
		{
			g.PushImageClip(0, 0, 240, y);
			if (talk_ != -1) {
				apdat_.DrawCommonCharacter(g, x, y+12, 57, talk_);
			} else {
				int seb = GetSebWait();
				Draw(g, x, y+bustupY_, 0, seb, 0);
			}
			g.PopImageClip();
		}
		
		/// <summary>
		/// Same as DrawBustup but the caller picks the sprite set, frame and shadow; the
		/// common-image branch ignores those three arguments.
		/// </summary>
		public void DrawBustupSeb(kairo.unity.ui.Graphics g, int x, int y, int seb, int frame = 0, bool shadow = true)
		{
			g.PushImageClip(0, 0, 240, y);
			if (talk_ != -1) {
				apdat_.DrawCommonCharacter(g, x, y+12, 57, talk_);
			} else {
				Draw(g, x, y+bustupY_, 0, seb, frame, false, shadow);
			}
			g.PopImageClip();
		}
		
		/// <summary>
		/// Unlike the bust-up views, the clip is applied only to the layered body path, and the
		/// body is shifted by panelY_ rather than bustupY_.
		/// </summary>
		public void DrawPanelChara(kairo.unity.ui.Graphics g, int x, int y)
		{
			if (talk_ != -1) {
				apdat_.DrawCommonCharacter(g, x, y, 57, talk_);
			} else {
				g.PushImageClip(0, 0, 240, y);
				
				int seb = GetSebWait();
				Draw(g, x, y+panelY_, 0, seb, 0);
				
				g.PopImageClip();
			}
		}
		
		public void Draw (kairo.unity.ui.Graphics g, int x, int y, int z, int seb, int frame, bool enemy)
		{
			Draw(g, x, y, z, seb, frame, enemy, true);
		}
		public void Draw (kairo.unity.ui.Graphics g, int x, int y, int z, int seb, int frame)
		{
			Draw(g, x, y, z, seb, frame, false, true);
		}
		/// <summary>
		/// Fills in the character's own scale_ as a percentage; 100 draws at natural size.
		/// </summary>
		public void Draw (kairo.unity.ui.Graphics g, int x, int y, int z, int seb, int frame, bool enemy, bool shadow)
		{
			Draw(g, x, y, z, seb, frame, GetScale(), enemy, shadow);

		}
		/// <summary>
		/// Draws the frame's layers in order 0 to 4: the layer 0 slot gates the shadow, layer 2 is
		/// drawn with body_ as its texture, and a layer whose image index (element 1) is -1 is
		/// skipped. z lifts the body layers but not the shadow, which stays at y.
		/// </summary>
		public void Draw (kairo.unity.ui.Graphics g, int x, int y, int z, int seb, int frame, int scale, bool enemy, bool shadow)
		{
			kairo.unity.ui.ResourceManager resBody			= apdat_.resBody_;

			int[][] seb_set = resBody.seb[seb].GetSprites(frame);
			
			if (seb_set[0][1] != -1 && shadow_ != -1 && shadow)
			{
				DrawShadow(g, x,y, 0, seb, frame, scale, enemy);
			}
			
			if (seb_set[1][1] != -1)
			{
				DrawSebScale(g, x, y-z, resBody.seb[seb], frame, 1, scale);
			}
			
			if (seb_set[2][1] != -1 && body_ != -1)
			{
				DrawSebScale(g, x, y-z, resBody.seb[seb], frame, 2, scale, body_);
			}
			
			if (seb_set[3][1] != -1)
			{
				DrawSebScale(g, x, y-z, resBody.seb[seb], frame, 3, scale);
			}
			
			if (seb_set[4][1] != -1)
			{
				DrawSebScale(g, x, y-z, resBody.seb[seb], frame, 4, scale);
			}

		}
		
		public void DrawShadow (kairo.unity.ui.Graphics g, int x,int y, int z, int seb, int frame, bool enemy)
		{
			DrawShadow(g, x,y,z,seb,frame,GetScale(),enemy);

		}
		
		public void DrawShadow (kairo.unity.ui.Graphics g, int x,int y, int z, int seb, int frame, int scale, bool enemy)
		{
			kairo.unity.ui.ResourceManager resBody			= apdat_.resBody_;

			int[][] seb_set = resBody.seb[seb].GetSprites(frame);
			
			if (seb_set[0][1] != -1 && shadow_ != -1)
			{
				// Enemies use the shadow sprite four entries further along in the same common set.
				int offset = (enemy) ? 4 : 0;
				
				int[] sp = apdat_.resCom_.seb[33].GetSprite(shadow_+offset,0);
				Draw(g, x, y, apdat_.resCom_.img[sp[1]], sp, scale);
			}
			
			
		}
		
		/// <summary>
		/// Like the full Draw, but always draws the shadow when layer 0 exists (DrawShadow still
		/// checks shadow_) and always treats the character as non-enemy.
		/// </summary>
		public void DrawScale (kairo.unity.ui.Graphics g, int x,int y, int z, int seb, int frame, int scale)
		{
			kairo.unity.ui.ResourceManager resBody			= apdat_.resBody_;

			int[][] seb_set = resBody.seb[seb].GetSprites(frame);
			
			if (seb_set[0][1] != -1)
			{
				DrawShadow(g, x,y,z, seb, frame, scale, false);
			}
			
			if (seb_set[1][1] != -1)
			{
				DrawSebScale(g, x, y-z, resBody.seb[seb], frame, 1, scale);
			}
			
			if (seb_set[2][1] != -1 && body_ != -1)
			{
				DrawSebScale(g, x, y-z, resBody.seb[seb], frame, 2, scale, body_);
			}
			
			if (seb_set[3][1] != -1)
			{
				DrawSebScale(g, x, y-z, resBody.seb[seb], frame, 3, scale);
			}
			
			if (seb_set[4][1] != -1)
			{
				DrawSebScale(g, x, y-z, resBody.seb[seb], frame, 4, scale);
			}

		}
		
		/// <summary>
		/// Sprite rows use: [1] image index, [2..5] source rectangle, [6..7] draw offset, [8]
		/// horizontal flip. Integer math multiplies before dividing, e.g. offset -15 at scale 50
		/// gives -750/100 = -7.
		/// </summary>
		public void Draw (kairo.unity.ui.Graphics g, int x, int y, kairo.unity.ui.Image image, int[] sp, int scale)
		{
			// Flip mode is a Graphics-wide setting, so it is turned back off after the draw to
			// keep it from affecting later images.
			if (sp[8] != 0) g.SetFlipMode(1);
			
			int x2 = x + sp[6] * scale/100;
			int y2 = y + sp[7] * scale/100;
			int w2 = sp[4] * scale/100;
			int h2 = sp[5] * scale/100;
			
			int sx = sp[2];
			int sy = sp[3];
			int sw = sp[4];
			int sh = sp[5];

			g.DrawScaledImage(image, x2, y2, w2, h2, sx,sy,sw,sh);
			
			if (sp[8] != 0) g.SetFlipMode(0);
		}
		
		/// <summary>
		/// Draws one layer of a frame: a negative image index skips it, and texId other than -1
		/// swaps in another image from the same manager while keeping the sprite's source
		/// rectangle.
		/// </summary>
		public void DrawSebScale (kairo.unity.ui.Graphics g, float x, float y, kairo.unity.ui.Seb seb, 
			int frame, int lay, int scale, int texId = -1, 
			java.util.Vector<kairo.unity.ui.Matrix> matrixs = null
			)
		{
			kairo.unity.ui.ResourceManager manager	= seb.GetManager();
			int[] sprite							= seb.GetSprite(frame, lay);
			
			if (sprite[1] < 0) return;
			
			int sx				=	sprite[2];
			int sy				=	sprite[3];
			int sw				=	sprite[4];
			int sh				=	sprite[5];
			
			kairo.unity.ui.Image image				= manager.img[sprite[1]];
			
			if (texId != -1) image						= manager.img[texId];
			
			//matrixはない場合、かつ縮小率が100の場合
			if (matrixs == null && scale == 100)
			{
				// On this path scale is always 100, so these products equal the raw sprite offset
				// and size.
				float sx2						=	sprite[6] * (float)scale/100;
				float sy2						=	sprite[7] * (float)scale/100;
				float sw2						=	sprite[4] * (float)scale/100;
				float sh2						=	sprite[5] * (float)scale/100;
				
				//左右反転
				if (sprite[8] != 0) g.SetFlipMode(1);
				
				g.DrawScaledImage(image, x + sx2, y + sy2, sw2,sh2, sx,sy,sw,sh);
				
				//左右反転
				if (sprite[8] != 0) g.SetFlipMode(0);
				
				return;
			}
			
			// Slow path: caller matrices first, then translate to (x, y), then the scale factor,
			// then the part's own offset, so the offset is scaled along with the sprite.
			if (matrixs != null)
			{
				foreach (kairo.unity.ui.Matrix matrix in matrixs)
				{
					g.PushMatrix(matrix);
				}				
			}
			
			if (x != 0 || y != 0)
				g.PushMatrix(kairo.unity.ui.Matrix.TranslateTemporary(x,y));
			
			if (scale != 100)
				g.PushMatrix(kairo.unity.ui.Matrix.ScaleTemporary(scale/100f, scale/100f, 0f, 0f));
			//パーツのずれ
			if (sprite[6] != 0 || sprite[7] != 0)
				g.PushMatrix(kairo.unity.ui.Matrix.TranslateTemporary(sprite[6], sprite[7]));

			// Elements 8 and 9 select mirroring on each axis as a -1 factor, passed with half the
			// sprite width and height as the last two arguments.
			float rate_x	=	(sprite[8] != 0) ?	-1	:	1;
			float rate_y	=	(sprite[9] != 0) ?	-1	:	1;

			g.PushMatrix(kairo.unity.ui.Matrix.ScaleTemporary(rate_x, rate_y, sw/2, sh/2));
			
			g.DrawImage(image, 0,0, sx,sy, sw,sh);
			
			// Clears every matrix pushed above, caller ones included, so nothing carries over to
			// the next draw.
			g.ClearLocalMatrix();
		}

		public string GetName()
		{
			return name_;
		}

		
		/// <summary>
		/// Each of the GetSeb* methods maps type_ to a sprite set index in the body resource; types
		/// not listed, such as TYPE_FLYING, take the final return value.
		/// </summary>
		public int GetSebWalk()
		{
			if (type_ == Character.TYPE_HUMAN) return 0;
			if (type_ == Character.TYPE_HUMAN_SP_NASHSI) return 0;
			if (type_ == Character.TYPE_SLIME) return 0;
			if (type_ == Character.TYPE_DRAGON) return 0;
			if (type_ == Character.TYPE_DONT_MOVE) return 34;
			if (type_ == Character.TYPE_TSUCHINOKO) return 0;
			
			return 48;
		}

		public int GetSebWait()
		{
			if (type_ == Character.TYPE_HUMAN) return 4;
			if (type_ == Character.TYPE_HUMAN_SP_NASHSI) return 4;
			if (type_ == Character.TYPE_SLIME) return 4;
			if (type_ == Character.TYPE_DRAGON) return 6;
			if (type_ == Character.TYPE_DONT_MOVE) return 6;
			if (type_ == Character.TYPE_TSUCHINOKO) return 4;
			
			return 48;
		}

		/// <summary>
		/// Every type, listed or not, yields 58.
		/// </summary>
		public int GetSebPiyoPiyo()
		{
			if (type_ == Character.TYPE_HUMAN) return 58;
			if (type_ == Character.TYPE_HUMAN_SP_NASHSI) return 58;
			if (type_ == Character.TYPE_SLIME) return 58;
			if (type_ == Character.TYPE_DRAGON) return 58;
			if (type_ == Character.TYPE_DONT_MOVE) return 58;
			if (type_ == Character.TYPE_TSUCHINOKO) return 58;
			
			return 58;
		}
		public int GetSebDamage()
		{
			if (type_ == Character.TYPE_HUMAN) return 8;
			if (type_ == Character.TYPE_HUMAN_SP_NASHSI) return 8;
			if (type_ == Character.TYPE_SLIME) return 8;
			if (type_ == Character.TYPE_DRAGON) return 8;
			if (type_ == Character.TYPE_DONT_MOVE) return 8;
			if (type_ == Character.TYPE_TSUCHINOKO) return 8;
			
			return 8;
		}

		public int GetSebStandUp()
		{
			if (type_ == Character.TYPE_HUMAN) return 28;
			if (type_ == Character.TYPE_HUMAN_SP_NASHSI) return 28;
			if (type_ == Character.TYPE_SLIME) return 28;
			if (type_ == Character.TYPE_DRAGON) return 30;
			if (type_ == Character.TYPE_DONT_MOVE) return 34;
			if (type_ == Character.TYPE_TSUCHINOKO) return 34;
			
			return 48;
		}

		public int GetSebKnockBack()
		{
			if (type_ == Character.TYPE_HUMAN) return 10;
			if (type_ == Character.TYPE_HUMAN_SP_NASHSI) return 10;
			if (type_ == Character.TYPE_SLIME) return 10;
			if (type_ == Character.TYPE_DRAGON) return 10;
			if (type_ == Character.TYPE_DONT_MOVE) return 10;
			if (type_ == Character.TYPE_TSUCHINOKO) return 10;
			return 10;
		}

		public int GetSebThrown()
		{
			if (type_ == Character.TYPE_HUMAN) return 24;
			if (type_ == Character.TYPE_HUMAN_SP_NASHSI) return 24;
			if (type_ == Character.TYPE_SLIME) return 24;
			if (type_ == Character.TYPE_DRAGON) return 24;
			if (type_ == Character.TYPE_DONT_MOVE) return 24;
			if (type_ == Character.TYPE_TSUCHINOKO) return 24;
			return 24;
		}

		public int GetScale()
		{
			int scale = scale_;
			return scale;
		}
		
		/// <summary>
		/// Sum of the raw weights only; item_bonus is not included here, so this total can be lower
		/// than the range GetDropRewardIndex4Percent covers when a bonus is given.
		/// </summary>
		public int GetDropRewardPercentNum()
		{
			int percentNum = 0;
			
			for (int i=0; i<dropReward_.Length; i++)
			{
				percentNum += dropReward_[i][Character.REWARD_PERCENT];
			}
			
			return percentNum;
		}
		
		/// <summary>
		/// Walks cumulative weights and returns the first row whose running total exceeds percent,
		/// or null past the end. Rows of weight 0 are skipped, and each treasure-chest row also
		/// adds item_bonus to the running total for itself and all later rows. Example: rows (30,
		/// coins) and (20, chest), bonus 10: 29 picks coins, 55 picks the chest (total 60), 60 gets
		/// null.
		/// </summary>
		public int[] GetDropRewardIndex4Percent(int percent, int item_bonus = 0)
		{
			int calcPercent = 0;
			
			for (int i=0; i<dropReward_.Length; i++)
			{
				if (dropReward_[i][Character.REWARD_PERCENT] == 0) continue;
				
				calcPercent += dropReward_[i][Character.REWARD_PERCENT];
				if (dropReward_[i][Character.REWARD_TYPE] == Character.REWARD_TYPE_TAKARABAKO)
				{
					calcPercent += item_bonus;
				}

				if (percent < calcPercent)
				{
					return dropReward_[i];
				}
			}
			
			return null;
		}

		/// <summary>
		/// Sums weights over the same list GetAttackMotionArray returns, so near and far totals
		/// match what GetAttackMotionIndexPercent walks.
		/// </summary>
		public int GetAttackMotionPercentNum(bool far)
		{
			int percentNum = 0;
			int[][] attackMotion = GetAttackMotionArray(far);
			
			for (int i=0; i<attackMotion.Length; i++)
			{
				percentNum += attackMotion[i][MOTION_PERCENT];
			}
			
			return percentNum;
		}
		
		/// <summary>
		/// Same cumulative walk as the drop pick but returns the motion id, or -1 when percent is
		/// at or above the total.
		/// </summary>
		public int GetAttackMotionIndexPercent(bool far, int percent)
		{
			int calcPercent = 0;
			int[][] attackMotion = GetAttackMotionArray(far);

			for (int i=0; i<attackMotion.Length; i++)
			{
				if (attackMotion[i][MOTION_PERCENT] == 0) continue;
				
				calcPercent += attackMotion[i][MOTION_PERCENT];
				
				if (percent < calcPercent)
				{
					return attackMotion[i][MOTION_ID];
				}
			}
			
			return -1;
		}
		
		/// <summary>
		/// Scans this character's near attack motions and returns the first whose attack data has
		/// type 3, or -1; GetBalletAttack does the same for type 2.
		/// </summary>
		public int GetJumpAttack()
		{
			MotionData motionData = apdat_.motionData_[motion_];
			
			for (int i=0; i<motionData.attackMotion_.Length; i++)
			{
				if (apdat_.attackMotionData_[motionData.attackMotion_[i][MOTION_ID]].type_ == 3)
				{
					return motionData.attackMotion_[i][MOTION_ID];
				}
			}
			return -1;
		}

		public int GetBalletAttack()
		{
			MotionData motionData = apdat_.motionData_[motion_];
			
			for (int i=0; i<motionData.attackMotion_.Length; i++)
			{
				if (apdat_.attackMotionData_[motionData.attackMotion_[i][MOTION_ID]].type_ == 2)
				{
					return motionData.attackMotion_[i][MOTION_ID];
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Small and normal bodies share the default width of 20; the height below is 16 for every
		/// size.
		/// </summary>
		public int GetBodyWidth()
		{
			if (bodySize_ == BODY_SIZE_LARGE) return 28;
			if (bodySize_ == BODY_SIZE_VERY_LARGE) return 56;
			return 20;
		}
		public int GetBodyHeight()
		{
			if (bodySize_ == BODY_SIZE_LARGE) return 16;
			if (bodySize_ == BODY_SIZE_VERY_LARGE) return 16;
			return 16;
		}
		
		public int GetSebOffset()
		{
			if (bodySize_ == BODY_SIZE_VERY_LARGE) return 28;
			if (bodySize_ == BODY_SIZE_LARGE) return 28;
			if (bodySize_ == BODY_SIZE_NORMAL) return 10;
			return 2;
		}
		
		/// <summary>
		/// Horizontal knock distance falls as weight rises, e.g. weight 40 gives 5; TYPE_DONT_MOVE
		/// characters never move.
		/// </summary>
		public float GetDamageMoveX()
		{
			if (type_ == TYPE_DONT_MOVE) return 0;
			
			return 200f/weight_;
		}
		
		/// <summary>
		/// Linear from the Init value at level 1 to the Max value at the fixed level 500 from
		/// _get_level_max, not at levelMax_. Example: hpInit_ 10, hpMax_ 509 gives 1 per level, so
		/// level 101 gives 110; level 500 or above returns hpMax_ and level 1 or below returns
		/// hpInit_. The other stat getters follow the same formula.
		/// </summary>
		public int GetHpMax(int lv)
		{
			int param = hpInit_;
			
			if (lv >= _get_level_max())
			{
				param = hpMax_;
			}
			else if (lv > 1)
			{
				param = (int)(hpInit_ + (hpMax_ - hpInit_)/(_get_level_max()-1f) * (lv-1f));
			}
			return param;
		}
		public int GetMpMax(int lv)
		{
			int param = mpInit_;
			
			if (lv >= _get_level_max())
			{
				param = mpMax_;
			}
			else if (lv > 1)
			{
				param = (int)(mpInit_ + (mpMax_ - mpInit_)/(_get_level_max()-1f) * (lv-1f));
			}
			return param;
		}
		public int GetPower(int lv)
		{
			int param = powerInit_;
			
			if (lv >= _get_level_max())
			{
				param = powerMax_;
			}
			else if (lv > 1)
			{
				param = (int)(powerInit_ + (powerMax_ - powerInit_)/(_get_level_max()-1f) * (lv-1f));
			}
			return param;
		}
		public int GetDefence(int lv)
		{
			int param = defenceInit_;
			
			if (lv >= _get_level_max())
			{
				param = defenceMax_;
			}
			else if (lv > 1)
			{
				param = (int)(defenceInit_ + (defenceMax_ - defenceInit_)/(_get_level_max()-1f) * (lv-1f));
			}
			return param;
		}
		public int GetSpeed(int lv)
		{
			int param = speedInit_;
			
			if (lv >= _get_level_max())
			{
				param = speedMax_;
			}
			else if (lv > 1)
			{
				param = (int)(speedInit_ + (speedMax_ - speedInit_)/(_get_level_max()-1f) * (lv-1f));
			}
			return param;
		}
		/// <summary>
		/// Both this and GetMeityuu return a constant regardless of lv or any field.
		/// </summary>
		public int GetKaihi(int lv)
		{
			int param = 20;
			
			return param;
		}
		public int GetMeityuu(int lv)
		{
			int param = 200;

			return param;
		}
		public int GetChiryoku(int lv)
		{
			int param = chiryokuInit_;
			
			if (lv >= _get_level_max())
			{
				param = chiryokuMax_;
			}
			else if (lv > 1)
			{
				param = (int)(chiryokuInit_ + 
					(chiryokuMax_ - chiryokuInit_)/(_get_level_max()-1f) * (lv-1f));
			}
			return param;
		}

		public int GetCostMax(int lv)
		{
			int cost = costInit_;
			
			if (lv >= _get_level_max())
			{
				cost = costMax_;
			}
			else if (lv > 1)
			{
				cost = (int)(costInit_ + 
					(costMax_ - costInit_)/(_get_level_max()-1f) * (lv-1f));
			}
			return cost;
		}

		/// <summary>
		/// Returns critical_ unchanged; lv has no effect.
		/// </summary>
		public int GetCritical(int lv)
		{
			int raito = critical_;
			
			return raito;
		}

		//最大LVMAX(おそとの学校ボーナス含む)
		public int GetLevelMax()
		{
			
			// A nonzero FORCE_LEVEL_MAX replaces the whole calculation, school bonuses included.
			if (cfg.MyConfig.FORCE_LEVEL_MAX != 0){
				return cfg.MyConfig.FORCE_LEVEL_MAX;
			}
			
			int param = levelMax_;

			if (apdat_.gakkou_ != null)
			{
				for (int i=0;i<apdat_.gakkou_.floor_.Length;i++)
				{
					game.GakkouFloor floor = apdat_.gakkou_.floor_[i];
					for (int j=0;j<floor.heya_.Length;j++)
					{
						game.GakkouFloor.Heya heya = floor.heya_[j];
						if (!heya.enable_) continue;

						// Adds bonus per level times level for each enabled room. Example:
						// levelMax_ 50 with enabled rooms (bonus 5, level 2) and (bonus 3, level
						// 1) gives 50 + 10 + 3 = 63.
						param += heya.data_.bonusLevelMax_ * heya.data_.level_;
					}
				}
			}		

			return param;
		}
		
		//最大Lv(おそとの学校ボーナス含まず)
		public int GetLevelMaxSyoki()
		{
			return levelMax_;
		}

		//案配(level)の設定ができる最大LV
		private int _get_level_max() {
			return 500;
		}
		
		/// <summary>
		/// Falls back to the near list when far is requested but this motion has no far attacks, so
		/// callers always get a list.
		/// </summary>
		public int[][] GetAttackMotionArray(bool far = false)
		{
			int[][] attackMotion = apdat_.motionData_[motion_].attackMotion_;
			if (far && apdat_.motionData_[motion_].attackMotionFar_.Length > 0)
			{
				attackMotion = apdat_.motionData_[motion_].attackMotionFar_;
			}

			return attackMotion;
		}
		

		/// <summary>
		/// lv defaults to 1, which yields the Init values; an unknown p returns 0.
		/// </summary>
		public int GetParam(int p, int lv = 1)
		{
			if (p == PARAM_HP)
			{
				return GetHpMax(lv);
			}
			if (p == PARAM_MP)
			{
				return GetMpMax(lv);
			}
			if (p == PARAM_POWER)
			{
				return GetPower(lv);
			}
			if (p == PARAM_DEFENCE)
			{
				return GetDefence(lv);
			}
			if (p == PARAM_CHIRYOKU)
			{
				return GetChiryoku(lv);
			}
			if (p == PARAM_SPEED)
			{
				return GetSpeed(lv);
			}
			if (p == PARAM_COST)
			{
				return GetCostMax(lv);
			}
			return 0;
		}
		

		public int GetStarHyouzi()
		{
			return star_;
		}

		//レア度 レアならtrue
		public bool IsRare()
		{
			return Check(Character.FLAG_TAKARABAKO);
		}

		//合成経験値量
		public int GetGouseiExp(int level)
		{
			int num = 20;
			int add = 100 + (level-1) * num;
			int v = (int)(gouseiExp_ * add / 100f);

			return v;
		}
	}

	/// <summary>
	/// One event row: a type plus two scripts, each parsed into rows of integers by ReadScript.
	/// </summary>
	public class EventData : BaseData
	{
		public const int	TERM_NG = 0;
		public const int	TERM_MONEY = 1;
		public const int	TERM_EVENT = 2;
		public const int	TERM_MONTH = 4;
		public const int	TERM_WEEK = 5;
		public const int	TERM_DAY = 6;
		public const int	TERM_DAY_OF_WEEK = 7;
		public const int	TERM_DAY_OF_HOUR = 8;
		public const int	TERM_RESEARCH_POINT = 10;
		public const int	TERM_TICKET = 11;
		public const int	TERM_RESIDENT_NUM = 12;
		public const int	TERM_HONBU_RANK = 13;
		public const int	TERM_MONEY_UNDER = 15;
		public const int	TERM_RESEARCH_POINT_UNDER = 16;
		public const int	TERM_TICKET_UNDER = 17;
		public const int	TERM_FIND_CHARACTER = 20;
		public const int	TERM_MAP = 26;
		public const int	TERM_STAGE = 27;
		public const int	TERM_MAP_CLEAR = 28;
		public const int	TERM_STAGE_WIN = 29;
		public const int	TERM_WIN_NUM = 32;
		public const int	TERM_LOSE_NUM = 33;
		public const int	TERM_MONTH_DAY_FROM = 34;
		public const int	TERM_MONTH_DAY_TO = 35;
		public const int	TERM_ANDROID = 37;

		public const int	SCR_MONEY = 0;
		public const int	SCR_EVENT = 1;
		public const int	SCR_TALK = 2;
		public const int	SCR_NEWS = 3;
		public const int	SCR_EVTMSG = 4;
		public const int	SCR_DELAY = 5;
		public const int	SCR_WAIT = 6;
		public const int	SCR_RESEARCH_POINT = 7;
		public const int	SCR_TICKET = 8;
		public const int	SCR_TALK_CHARACTER = 14;
		public const int	SCR_TALK_LEADER = 15;
		public const int	SCR_TAKARABAKO_ITEM = 17;
		public const int	SCR_TAKARABAKO_CHARACTER = 18;
		public const int	SCR_ITEM = 19;
		public const int	SCR_CHARACTER = 20;
		public const int	SCR_BATTLE_ITEM = 21;
		public const int	SCR_RARE_TAKARABAKO_CHARACTER = 23;
		public const int	SCR_RARE_TAKARABAKO_SKILL = 24;
		public const int	SCR_RARE_TAKARABAKO_NOURYOKU = 25;
		public const int	SCR_RARE_TAKARABAKO = 26;
		public const int	SCR_RANDOM_ITEM = 27;
		public const int	SCR_RESIDENT_NUM_UP = 28;
		
		public int type_;
		public int[][] termsScript_;
		public int[][] execsScript_;
		/// <summary>
		/// Static, so one string table is shared by all events; LoadStringTable replaces it
		/// outright.
		/// </summary>
		public static string[] stringTable_;
		
		public EventData()
		{
			
		}
		public EventData(string src)
		{
			Load (src);
		}
		
		/// <summary>
		/// Reads four tab-separated columns: id, type, the condition script and the action script.
		/// </summary>
		public void Load(string src)
		{
			int idx = 0;
			string[] s = kairo.unity.util.StringUtil.Split(src, "\t");
			
			id_						//00
				= java.lang.JInteger.ParseInt(s[idx++]);
			type_					//01
				= java.lang.JInteger.ParseInt(s[idx++]);
			termsScript_			//02
				= ReadScript(s[idx++]);
			execsScript_			//03
				= ReadScript(s[idx++]);
		}
		
		/// <summary>
		/// '&amp;' separates rows and ',' separates integers, so "1,100&amp;5,30" becomes
		/// [[1,100],[5,30]]; null or empty input yields an empty array.
		/// </summary>
		public static int[][] ReadScript(string source)
		{
			if (source == null || source.Length == 0) return new int[0][];
			
			string[] lists = kairo.unity.util.StringUtil.Split(source, "&");
			int[][] script = new int[lists.Length][];
			
			for (int i=0; i<lists.Length; i++)
			{
				string[] strs = kairo.unity.util.StringUtil.Split(lists[i], ",");
				script[i] = new int[strs.Length];
				for (int j=0; j<strs.Length; j++)
				{
					script[i][j] = java.lang.JInteger.ParseInt(strs[j]);
				}
			}
			
			return script;
		}

		/// <summary>
		/// Matches only the first integer of each row against scrId and stops at the first hit.
		/// </summary>
		public static bool CheckScript(int[][] script, int scrId) 
		{
			for (int i=0; i<script.Length; i++)
			{
				if (script[i][0] == scrId)
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Linear scan returning the array position, not the id, or -1 when no event has that id.
		/// </summary>
		public static int Search(EventData[] events, int id)
		{
			for (int i=0;i<events.Length;i++)
			{
				if (events[i].id_ == id) return i;
			}
			
			return -1;
		}

		public static void LoadStringTable(string src)
		{
			stringTable_ = kairo.unity.util.StringUtil.Split(src, "\n");
		}

	}	
}
