/*
 * The public builders make each screen's objects through Make, Asset and Popup, and wire them into
 * the game's components by setting their public fields. Asset objects are marked with
 * EngineHost.MarkAsset, so Runner skips them, and Popup objects start inactive. Level is the
 * largest builder. It seeds Random, builds the camera, texts, popups and touch buttons, and fills
 * MainScene's level1 to level11 fields by reflection. It then adds the player and lays out one
 * stretch, but only in the slot chosen by GameContex.curLevel. The layer constants double as bit
 * positions for the masks.
 */
using PriraDor;
using Prime31;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds the screens from the game's classes, setting the fields an inspector would. Nothing is drawn.
	/// </summary>
	public static class Screens
	{
		/// <summary>
		/// Layer numbers, used both as GameObject.layer and as bit positions. For example, the
		/// ground mask (1&lt;&lt;8)|(1&lt;&lt;9)|(1&lt;&lt;13) is 256 + 512 + 8192 = 8960.
		/// </summary>
		public const int Floor = 8, Brick = 9, Player = 10, Enemy = 11, Item = 12, Wall = 13, Head = 14, Plant = 15, Shot = 16;

		/// <summary>
		/// Every scene, tag and resource name in this class goes through the game's own
		/// EncryptManager rather than appearing as plain text.
		/// </summary>
		public static string Decode(string literal)
		{
			return EncryptManager.getInstance().decode(literal);
		}

		/// <summary>
		/// x and y are local to parent, or world coordinates when parent is null. layer defaults to
		/// 0, and the tag is left alone unless one is given.
		/// </summary>
		static GameObject Make(string name, GameObject parent, float x, float y, int layer = 0, string tag = null)
		{
			GameObject go = new GameObject(name);
			go.layer = layer;
			if (tag != null)
			{
				go.tag = tag;
			}
			if (parent != null)
			{
				go.transform.parent = parent.transform;
			}
			go.transform.localPosition = new Vector3(x, y, 0f);
			return go;
		}

		/// <summary>
		/// Stands for a prefab: the game copies it with Instantiate, as Brick_Item_Controller does
		/// with spriteCoinAdd_obj, and the mark keeps the template out of Runner's click, open and
		/// show.
		/// </summary>
		static GameObject Asset(string name)
		{
			GameObject go = new GameObject(name);
			EngineHost.MarkAsset(go);
			return go;
		}

		static BoxCollider2D Box(GameObject go, float w, float h, bool trigger)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(w, h);
			box.isTrigger = trigger;
			return box;
		}

		/// <summary>
		/// Created inactive, so the popup stays hidden until something calls SetActive(true).
		/// </summary>
		static GameObject Popup(string name)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			return go;
		}

		/// <summary>
		/// Adds T to a new child placed at the parent's origin, and returns that component.
		/// </summary>
		static T Label<T>(string name, GameObject parent) where T : Component
		{
			return Make(name, parent, 0f, 0f).AddComponent<T>();
		}

		public static GameObject SoundPrefab()
		{
			GameObject go = Asset("SoundManager");
			SoundManager sound = go.AddComponent<SoundManager>();
			// Each public AudioSource field of SoundManager gets its own child object, named after
			// the field, so none of those fields is left null.
			foreach (System.Reflection.FieldInfo f in typeof(SoundManager).GetFields())
			{
				if (f.FieldType == typeof(AudioSource))
				{
					f.SetValue(sound, Make(f.Name, go, 0f, 0f).AddComponent<AudioSource>());
				}
			}
			return go;
		}

		public static void Home()
		{
			GameObject root = new GameObject("HomeScene");
			root.AddComponent<HomeScene>().popupExit = Popup("PopupExit");
			root.AddComponent<HomeButton>();
			new GameObject("ShowAdmob").AddComponent<ShowAdmob>().interUnitId = "interstitial-unit";
			GameObject setting = Popup("PopupSetting");
			PopupSetting popup = setting.AddComponent<PopupSetting>();
			popup.btn_sound = Make("BtnSound", setting, 0f, 0f);
			popup.btn_music = Make("BtnMusic", setting, 0f, 0f);
			Label<UISprite>("Icon", popup.btn_sound);
			Label<UISprite>("Icon", popup.btn_music);
		}

		public static void Ready()
		{
			GameObject root = new GameObject("ReadyScene");
			ReadyScene ready = root.AddComponent<ReadyScene>();
			ready.numLifeCenter = Label<UILabel>("NumLifeCenter", root);
			ready.numLevelCenter = Label<UILabel>("NumLevelCenter", root);
			ready.numLevelTop = Label<UILabel>("NumLevelTop", root);
			ready.numScoreTop = Label<UILabel>("NumScoreTop", root);
			ready.numCoinTop = Label<UILabel>("NumCoinTop", root);
		}

		public static void Level()
		{
			// The same draws on every load, so the piranha plant starts its cycle the same way each time.
			Random.InitState(7);
			GameObject root = new GameObject("MainScene");
			MainScene main = root.AddComponent<MainScene>();
			root.AddComponent<MainButton>();
			GameObject camera = Make("Camera", null, 0f, 2f);
			// Make leaves z at 0, so the camera is moved back afterwards. Its children follow it:
			// PostLeftCamera ends at (0,2,-10) + (-4,-3,0) = (-4,-1,-10).
			camera.transform.localPosition = new Vector3(0f, 2f, -10f);
			main.cameraObj = camera.transform;
			main.postLeftCamera = Make("PostLeftCamera", camera, -4f, -3f).transform;
			main.postRightCamera = Make("PostRightCamera", camera, 4f, -3f).transform;
			main.textScore = Label<UnityEngine.UI.Text>("TextScore", camera);
			main.textCoin = Label<UnityEngine.UI.Text>("TextCoin", camera);
			main.TextMap = Label<UnityEngine.UI.Text>("TextMap", camera);
			main.textTime = Label<UnityEngine.UI.Text>("TextTime", camera);

			main.textCoinAdd_obj = Asset("TextCoinAdd");
			main.textCoinAdd_obj.AddComponent<tk2dTextMesh>();
			main.textCoinAdd_obj.AddComponent<Item_Coin_Controller>().typeItem = TypeItem.text;
			main.spriteCoinAdd_obj = Asset("SpriteCoinAdd");
			main.spriteCoinAdd_obj.AddComponent<tk2dSprite>();
			main.spriteCoinAdd_obj.AddComponent<Item_Coin_Controller>().typeItem = TypeItem.coin;
			main.bulletEnemy4 = Asset("BulletEnemy");
			main.bulletEnemy4.tag = Decode("C0EgKw0ADFopKhE=");
			main.bulletEnemy4.layer = Shot;
			main.bulletEnemy4.AddComponent<BulletEnemy_Controller>();
			Box(main.bulletEnemy4, 0.2f, 0.2f, true);
			main.effectWinObj = Asset("EffectWin");
			main.effectAnItem = Asset("EffectAnItem");
			main.s1Up = Asset("S1Up");

			// mask_HeadTrigger is 1<<9 = 512; mask_DefaultMap is 256 | 8192 | 512 = 8960;
			// layerEnemy is 2048 | 16384 = 18432.
			main.mask_HeadTrigger = 1 << Brick;
			main.mask_DefaultMap = (1 << Floor) | (1 << Wall) | (1 << Brick);
			main.layerEnemy = (1 << Enemy) | (1 << Head);

			main.popupPause = Popup("PopupPause");
			main.popupPause.AddComponent<PopupPause>();
			main.popupWin = Popup("PopupWin");
			PopupWin win = main.popupWin.AddComponent<PopupWin>();
			win.btn_Next = Make("BtnNext", main.popupWin, 0f, 0f);
			win.lLevelMax = Make("LLevelMax", main.popupWin, 0f, 0f);
			win.lLevelMax.SetActive(false);
			win.effectWin = Make("EffectWin", main.popupWin, 0f, 0f);
			main.popupLose = Popup("PopupLose");
			main.popupLose.AddComponent<PopupLose>();

			main.moveButton_Parent = new GameObject("MoveButtons");
			main.btn_PlayerLeft = Label<ETCButton>("Left", main.moveButton_Parent);
			main.btn_PlayerRight = Label<ETCButton>("Right", main.moveButton_Parent);
			main.btn_PlayerJump = Label<ETCButton>("Jump", main.moveButton_Parent);
			main.btn_PlayerDown = Label<ETCButton>("Down", main.moveButton_Parent);
			main.btn_PlayerShoot = Label<ETCButton>("Shoot", main.moveButton_Parent);

			// Fields level1 to level11 are looked up by name. A missing name would make GetField
			// return null, and SetValue would then throw.
			GameObject[] levels = new GameObject[11];
			for (int i = 0; i < levels.Length; i++)
			{
				levels[i] = Popup("level" + (i + 1));
				typeof(MainScene).GetField("level" + (i + 1)).SetValue(main, levels[i]);
			}
			main.Ins_Obj_Parent = new GameObject("Ins_Obj_Parent");
			MakePlayer();
			// Only the current slot gets content: curLevel 3 lays out level3 (index 2), while 0,
			// or anything above 11, leaves all eleven slots empty.
			if (GameContex.curLevel >= 1 && GameContex.curLevel <= levels.Length)
			{
				Layout(levels[GameContex.curLevel - 1]);
			}
		}

		/// <summary>
		/// platformMask decides which layers' solid boxes stop the object's moves.
		/// </summary>
		static CharacterController2D Mover(GameObject go, int mask)
		{
			CharacterController2D controller = go.AddComponent<CharacterController2D>();
			controller.platformMask = mask;
			return controller;
		}

		static void MakePlayer()
		{
			int ground = (1 << Floor) | (1 << Brick) | (1 << Wall);
			GameObject bullet = Asset("BulletPlayer");
			bullet.layer = Shot;
			BulletPlayer_Controller shot = bullet.AddComponent<BulletPlayer_Controller>();
			// Player shots hit layers 11 and 15, so bulletMask is 2048 + 32768 = 34816.
			// bulletDoiHuong is the wall layer alone, 8192.
			shot.bulletMask = (1 << Enemy) | (1 << Plant);
			shot.bulletDoiHuong = 1 << Wall;
			Mover(bullet, ground);
			Box(bullet, 0.16f, 0.16f, true);

			// The player's 0.5-high box, centred at y 0.25, has its base at y 0, which is the top
			// of Floor1 (centre -0.5, height 1).
			GameObject player = Make("Player", null, -2f, 0.25f, Player, Decode("GVgtPg0G"));
			Box(player, 0.3f, 0.5f, false);
			Mover(player, ground);
			player.AddComponent<Rigidbody2D>().isKinematic = true;
			player.AddComponent<tk2dSprite>();
			player.AddComponent<tk2dSpriteAnimator>();
			PlayerController controller = player.AddComponent<PlayerController>();
			controller.bullet_Obj = bullet;
			controller.shieldObj = Make("Shield", player, 0f, 0f);
			controller.shieldObj.AddComponent<ShieldRotate>();
			controller.shieldObj.SetActive(false);
		}

		/// <summary>
		/// One short stretch: the flag behind the start, bricks over it (the mushroom walks onto the coin
		/// brick), a brick with an enemy on it, a horizontal and a vertical pipe, a gap, then the four
		/// enemies and a piranha plant.
		/// </summary>
		static void Layout(GameObject level)
		{
			// Floor1 spans x -6 to 14 and Floor2 spans 16 to 40, which leaves a gap from 14 to 16.
			// Both floors top out at y 0, and each wall stands from y 0 to 4.
			Box(Make("Floor1", level, 4f, -0.5f, Floor), 20f, 1f, false);
			Box(Make("Floor2", level, 28f, -0.5f, Floor), 24f, 1f, false);
			Box(Make("WallStart", level, -5.5f, 2f, Wall), 1f, 4f, false);
			Box(Make("WallEnd", level, 36.5f, 2f, Wall), 1f, 4f, false);

			// The pole is a 0.2-wide trigger from y 0 to 4. The next object's name ends with the
			// current level number.
			Box(Make("Pole", level, -3.4f, 2f, 0, Decode("Cls4BAc=")), 0.2f, 4f, true);
			Make(Decode("BVUPKCQRP1Eg") + GameContex.curLevel, level, -3.4f, 3.5f).AddComponent<CotCoControler>();

			// Each brick is 0.5 high, so most brick tops are at 2.0, while BrickHoa tops out at
			// 1.7. BrickCoin pays coins for three hits and BrickEnemy for two, before either is
			// spent.
			MakeBrick(level, "BrickNam", 1f, 1.75f, 0, ItemPrefab<Item_Nam_Controller>("ItemNam", Decode("B1UhGDgcJlorMwc="), 0.4f));
			MakeBrick(level, "BrickCoin", 1.5f, 1.75f, 3, null);
			MakeBrick(level, "BrickHoa", 2.5f, 1.45f, 0, ItemPrefab<Item_Hoa_Controller>("ItemHoa", Decode("AVst"), 1f));
			MakeBrick(level, "BrickSao", 4f, 1.75f, 0, ItemPrefab<Item_Sao_Controller>("ItemSao", Decode("GlUj"), 0.4f));
			MakeBrick(level, "BrickPlain", 5.5f, 1.75f, 0, null);
			MakeBrick(level, "BrickEnemy", 7.5f, 1.75f, 2, null);
			// The enemy stands on BrickEnemy: the brick top at 2.0 plus half the enemy's 0.5 box
			// gives y 2.25.
			MakeEnemy(level, "Enemy0", 7.5f, 2.25f, TypeEnemy.Enemy1, true);

			Box(Make("PipeNgang", level, 10.5f, 0.5f, Wall), 1f, 1f, false);
			// The 0.4-wide mouth at 9.8 spans 9.6 to 10.0, which meets PipeNgang's left face at
			// 10. Doc's 0.4-high mouth at 1.2 spans 1.0 to 1.4, which sits on PipeDoc's top.
			MatCongController ngang = Make("MatCongNgang", level, 9.8f, 0.5f).AddComponent<MatCongController>();
			ngang.typeMatCong = TypeMatCong.Ngang;
			ngang.numLevelNext = 5;
			Box(ngang.gameObject, 0.4f, 1f, true);
			Box(Make("PipeDoc", level, 13f, 0.5f, Wall), 1f, 1f, false);
			MatCongController doc = Make("MatCongDoc", level, 13f, 1.2f).AddComponent<MatCongController>();
			doc.typeMatCong = TypeMatCong.Doc;
			doc.numLevelNext = 7;
			Box(doc.gameObject, 0.6f, 0.4f, true);

			MakeEnemy(level, "Enemy1", 19f, 0.25f, TypeEnemy.Enemy1, false);
			MakeEnemy(level, "Enemy2", 22f, 0.25f, TypeEnemy.Enemy2, false);
			MakeEnemy(level, "Enemy3", 25f, 0.25f, TypeEnemy.Enemy3, false).posEnemy3FlyMax = 4;
			EnemyController flyer = MakeEnemy(level, "Enemy4", 28f, 1.5f, TypeEnemy.Enemy4, false);
			// The start height of 1.5 lies between the bounds of both pairs, 0.5 and 2.5.
			flyer.posEnemy4Min = 0.5f;
			flyer.posEnemy4Max = 2.5f;
			flyer.posEnemyShootMin = 0.5f;
			flyer.posEnemyShootMax = 2.5f;
			// The plant's 0.6-high trigger spans y -0.7 to -0.1, which lies inside Floor2, whose
			// top is at 0.
			GameObject plant = Make("EnemyHoa", level, 31f, -0.4f, Plant, Decode("AVstBgYgIV04"));
			plant.AddComponent<EnemyHoaController>();
			Box(plant, 0.4f, 0.6f, true);
		}

		/// <summary>The flower's box is wider than its lower brick, so a jump beside the brick reaches it.</summary>
		static GameObject ItemPrefab<T>(string name, string tag, float width) where T : MonoBehaviour
		{
			// Items are templates, copied when a brick releases them. Their 0.4-high trigger moves
			// like the other movers and stops on floors, bricks and walls.
			GameObject item = Asset(name);
			item.tag = tag;
			item.layer = Item;
			Box(item, width, 0.4f, true);
			Mover(item, (1 << Floor) | (1 << Brick) | (1 << Wall));
			T controller = item.AddComponent<T>();
			// Only the mushroom and star controllers get groundMaskBrick (the wall layer, 8192);
			// the flower gets none.
			if (controller is Item_Nam_Controller nam)
			{
				nam.groundMaskBrick = 1 << Wall;
			}
			else if (controller is Item_Sao_Controller sao)
			{
				sao.groundMaskBrick = 1 << Wall;
			}
			return item;
		}

		static void MakeBrick(GameObject level, string name, float x, float y, int coins, GameObject item)
		{
			// A brick is a solid 0.5 square on the brick layer, so it is inside every ground mask
			// and inside mask_HeadTrigger.
			GameObject brick = Make(name, level, x, y, Brick, Decode("C0YlJAM="));
			Box(brick, 0.5f, 0.5f, false);
			Brick_Item_Controller controller = brick.AddComponent<Brick_Item_Controller>();
			// Coins are paid one per hit before itemObj is used, so a brick given both would pay
			// out all its coins first.
			controller.numCoin = coins;
			controller.itemObj = item;
		}

		static EnemyController MakeEnemy(GameObject level, string name, float x, float y, TypeEnemy type, bool turnAtLedge)
		{
			// Enemy4 gets a different tag from the other three kinds.
			GameObject enemy = Make(name, level, x, y, Enemy, Decode(type == TypeEnemy.Enemy4 ? "DFopKhFG" : "DFopKhE="));
			Box(enemy, 0.5f, 0.5f, true);
			// The Head child's 0.1-high trigger spans 0.25 to 0.35 above the body's centre, so it
			// rests on the body's top edge at 0.25. Its layer is part of layerEnemy.
			GameObject head = Make("Head", enemy, 0f, 0.3f, Head, Decode("IVEtIzcRJ1EhPg=="));
			Box(head, 0.5f, 0.1f, true);
			Mover(enemy, (1 << Floor) | (1 << Brick) | (1 << Wall));
			enemy.AddComponent<Rigidbody2D>().isKinematic = true;
			enemy.AddComponent<tk2dSprite>();
			enemy.AddComponent<tk2dSpriteAnimator>();
			EnemyController controller = enemy.AddComponent<EnemyController>();
			controller.typeEnemy = type;
			// In Layout only Enemy0, the enemy standing on the brick, passes true.
			controller.enemyCanDoiHuong = turnAtLedge;
			controller.groundMask = (1 << Floor) | (1 << Brick) | (1 << Wall);
			controller.groundMaskBrick = 1 << Wall;
			return controller;
		}
	}
}
