/*
 * The host's round scenes: EasyGame, NormalGame and HardGame (one layout, by name) and
 * TutorialGame, which shares the panels. Built in code as the engine would load them; prefabs are
 * templates that only their clones bring to life. Art and sound are blank placeholders.
 */
using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>
        /// Spacing unit for the whole layout. The player and camera start at x = -3, the generator
        /// receives 3, tutorial grounds sit every 3 units, and tutorial checkpoints fall halfway
        /// between them.
        /// </summary>
        const float Distance = 3f;

        /// <summary>A button wired as the scene wires it: a script's handler by name, with the scene's argument.</summary>
        static UnityAction On(Component target, string method, params object[] args) =>
            () => target.GetType().GetMethod(method).Invoke(target, args.Length == 0 ? null : args);

        /// <summary>Sets a script's scene-wired fields by name.</summary>
        static void Wire(Component target, object values)
        {
            // Each property of the anonymous object sets the public field of the same name on the
            // target. If no such field exists, `GetField` returns null and `SetValue` throws, so
            // property names must match the script's field names exactly.
            foreach (var p in values.GetType().GetProperties())
                target.GetType().GetField(p.Name).SetValue(target, p.GetValue(values));
        }

        /// <summary>
        /// A null parent leaves the object at the root. Passing false to `SetParent` keeps its
        /// local placement, and the active flag lets panels and templates be built switched off.
        /// </summary>
        static GameObject Thing(string name, Transform parent = null, string tag = null, bool active = true)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.SetActive(active);
            if (tag != null) go.tag = tag;
            return go;
        }

        /// <summary>
        /// Every body gets a box collider of the given size before its script is added.
        /// </summary>
        static T Body<T>(GameObject go, float width = 1, float height = 1) where T : Component
        {
            go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Builds a 0.5 by 0.5 pickup carrying the script T, its item type, its gold value and its
        /// own AudioSource. Rounds use `CItem` and the tutorial uses `CItemT`.
        /// </summary>
        static GameObject Item<T>(string name, int type, int gold = 0, Transform parent = null) where T : Component
        {
            GameObject item = Thing(name, parent);
            Body<Animator>(item, 0.5f, 0.5f);
            Wire(item.AddComponent<T>(), new { itemType = type, goldSize = gold, _audioSource = item.AddComponent<AudioSource>() });
            return item;
        }

        /// <summary>A platform: a normal ground (type -1) or a special one of a colour, with its points.</summary>
        static GameObject Ground(string name, int type, GameObject[] items, GameObject[] clouds, Transform parent = null)
        {
            // Type -1 gives a `GROUND`-tagged `CGround`. Types 0 to 3 give a
            // `SPECIAL_GROUND`-tagged `CGroundSpecial` with an Animator, and its colour type is
            // set after wiring.
            GameObject ground = Thing(name, parent, type < 0 ? "GROUND" : "SPECIAL_GROUND");
            Component script = type < 0 ? (Component)Body<CGround>(ground, 2, 0.5f) : Body<CGroundSpecial>(ground, 2, 0.5f);
            if (type >= 0) ground.AddComponent<Animator>();
            // `GenPoint` is the ground's first child, one unit up. `TutorialWorld` relies on that
            // order by reaching it with `GetChild(0)`. `EnemyPoint` sits four units up.
            GameObject genPoint = Thing("GenPoint", ground.transform);
            genPoint.transform.localPosition = new Vector3(0, 1, 0);
            GameObject enemyPoint = Thing("EnemyPoint", ground.transform);
            enemyPoint.transform.localPosition = new Vector3(0, 4, 0);
            // `items` is read by position: 0 is the letter piece, 1 is the keyboard, and the rest
            // are gold. The tutorial's two-null array therefore leaves the gold list empty.
            Wire(script, new { genPoint, enemyPoint, itemPref = items[0], itemKeyboatdPref = items[1], itemGoldPref = items.Skip(2).ToArray(), clouds });
            if (type >= 0) ((CGroundSpecial)script).type = type;
            return ground;
        }

        static GameObject Prefab(GameObject go) => Engine.Prefab(go);

        static void Round(string scene) => Stage(scene, typeof(CGameManager), typeof(CPlayer));

        static void Tutorial() => Stage("TutorialGame", typeof(CGameManagerT), typeof(CPlayerT));

        /// <summary>
        /// Builds one whole game scene in a fixed order: manager and player, interface and panels,
        /// the links between scripts, the camera, then the world. `World.Begin` comes last, after
        /// every object it may use exists.
        /// </summary>
        static void Stage(string scene, Type managerType, Type playerType)
        {
            bool tutorial = scene == "TutorialGame";
            Component gm = Node("GameManager", tag: "GAME_MANAGER").AddComponent(managerType);
            GameObject player = Thing("Player", tag: "PLAYER");
            // Starts one unit above the start ground placed at y = -2.4, at the same x.
            player.transform.position = new Vector3(-Distance, -1.4f, 0);
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<SpriteRenderer>();
            player.AddComponent<BoxCollider2D>();
            Component playerScript = player.AddComponent(playerType);

            Transform ui = Node("Game").transform;
            CEffectSounds effects = Effects(ui);
            CBgmSounds music = Music(ui);
            Text Counter(string name) => Label(name, ui);
            Text time = Counter("TimeText"), score = Counter("ScoreText"), keyboard = Counter("KeyboardCount"), gold = Counter("GoldCount");
            Text sensitivity = Counter("SensitivityText");
            // The sensitivity slider only takes whole values from 1 to 10.
            Slider slider = Add<Slider>("SensitivitySlider", ui);
            slider.minValue = 1;
            slider.maxValue = 10;
            slider.wholeNumbers = true;
            // Four item indicators, each paired with the name at the same index of `Items`. The
            // order is gold, police, fall, colour, matching `playerItems` below.
            Image[] itemsOn = Enumerable.Range(0, 4).Select(i => Picture(new[] { "GoldItemOn", "PoliceItemOn", "FallItemOn", "ColorItemOn" }[i], ui, Items[i])).ToArray();
            Image spinner = Picture("ColourSpinner", ui, "colour 0");
            Image uhoh = Picture("UhOh", ui, "uh-oh");
            Image arrow = Picture("Arrow", ui);
            // Starts disabled, so `Screen` leaves it out while it stays that way.
            arrow.enabled = false;

            // Makes a pressable button and adds a `CPointerListener` to it. The pause, input and
            // help listeners are handed to the player script.
            CPointerListener Pointer(string name, UnityAction onClick) => Press(name, ui, onClick).gameObject.AddComponent<CPointerListener>();
            CPointerListener pausePointer = Pointer("PauseButton", On(gm, "OnPauseButtonClick"));
            CPointerListener inputPointer = Pointer("InputButton", On(gm, "OnInputButtonClick"));
            Press("ChangeButton", ui, On(playerScript, "OnChangeButtonClick"));

            // the letter panel
            var letters = Add<CLetterPanel>("LetterPanel", ui);
            Sprite[] alphabet = Arts(Letters);
            letters._letters = alphabet;
            letters._effectSounds = effects;
            // Eight letter slots, each with a child piece at fill 0, shown on screen as `0%` until
            // filled.
            letters._letterImages = Enumerable.Range(0, 8).Select(i => Picture("LetterSlot" + i, letters.transform)).ToArray();
            letters._curImages = letters._letterImages.Select((slot, i) => Picture("Letter" + i, slot.transform, "?")).ToArray();
            foreach (Image piece in letters._curImages) piece.fillAmount = 0;
            letters._nativeShare = letters.gameObject.AddComponent<NativeShareNoImage>();
            CPointerListener helpPointer = Pointer("HelpButton", letters.OnHelpButtonClick);
            var share = letters.gameObject.AddComponent<NativeShare>();
            Wire(share, new { subject = "Word Jump", ShareMessage = "Jump with me and find the hidden word!", url = "https://example.com/word-jump" });
            Press("ShareButton", letters.transform, share.Share);
            var card = Add<CGetItemPanel>("GetItemPanel", letters.transform);
            letters._getItemPanel = card.gameObject;
            Wire(card, new { _letters = alphabet, _rabbitCard = Art("card"), _letterPanel = letters, _anim = card.gameObject.AddComponent<Animator>() });
            card._letterImage = Picture("CardLetter", card.transform);
            card._rabbitImage = Picture("CardBack", card.transform, "card");
            // Registers `OnChangeImage` as the card animator's handler for its `Show` event.
            card._anim.events["Show"] = new[] { "OnChangeImage" };

            // the input panel, built inactive, with its type, wrong, correct and hint panels
            var input = Add<CInputPanel>("InputPanel", ui, false);
            Transform inputT = input.transform;
            input._effectSounds = effects;
            input._anim = input.gameObject.AddComponent<Animator>();
            input._countDownText = Label("InputCountdown", inputT);
            var first = Add<CInputFirstPanel>("TypePanel", inputT);
            input._typePanel = first.gameObject;
            first._effectSounds = effects;
            input._inputField = Add<InputField>("AnswerField", first.transform);
            Press("DoneButton", first.transform, input.OnDoneButtonClick);
            Press("InputBackButton", first.transform, On(gm, "OnInputBackButtonClick"));
            Press("HintButton", first.transform, first.OnHintButtonClick);
            var hint = Add<CHintPanel>("HintPanel", inputT, false);
            first._hintPanel = hint.gameObject;
            hint._effectSounds = effects;
            hint._alphabets = alphabet;
            hint._itemGoldText = gold;
            // Eight masked hint slots, one for each letter slot on the letter panel.
            hint._masks = Enumerable.Range(0, 8).Select(i => Add<Mask>("HintSlot" + i, hint.transform)).ToArray();
            hint._images = hint._masks.Select((mask, i) => Picture("HintLetter" + i, mask.transform, "?")).ToArray();
            hint._hintButton = Press("HintBuyButton", hint.transform, hint.OnHintButtonClick);
            hint._hintText = Label("HintBuyText", hint._hintButton.transform);
            input._hintPanel = hint;
            var wrong = Add<CWrongPanel>("WrongPanel", inputT);
            input._wrongPanel = wrong.gameObject;
            wrong._anim = wrong.gameObject.AddComponent<Animator>();
            Label("WrongText", wrong.transform, "WRONG!");
            Press("WrongBackButton", wrong.transform, On(gm, "OnInputBackButtonClick"));
            var correct = Add<CCorrectPanel>("CorrectPanel", inputT);
            input._correctPanel = correct.gameObject;
            // Seven bag sprites for the correct panel, plus the texts for distance, best distance,
            // clear time and best time.
            Wire(correct, new
            {
                _anim = correct.gameObject.AddComponent<Animator>(),
                _bagSprites = Arts("bag 0", "bag 1", "bag 2", "bag 3", "bag 4", "bag 5", "no bag"),
                _bagImage = Picture("WonBag", correct.transform),
                _scoreText = Label("DistanceText", correct.transform),
                _bestScoreText = Label("BestDistanceText", correct.transform),
                _timeText = Label("ClearTimeText", correct.transform),
                _bestTimeText = Label("BestTimeText", correct.transform),
            });
            Press("CorrectOKButton", correct.transform, input.OnOKButtonClick);

            // pause, quit, how-to and comic panels
            var pause = Add<CPausePanel>("PausePanel", ui);
            pause._bgmSounds = music;
            pause._effectSounds = effects;
            pause._musicButtonImage = Press("MusicButton", pause.transform, pause.OnMusicButtonClick).GetComponent<Image>();
            pause._musicButtonText = Label("MusicText", pause._musicButtonImage.transform);
            pause._effectButtonImage = Press("EffectButton", pause.transform, pause.OnEffectButtonClick).GetComponent<Image>();
            pause._effectButtonText = Label("EffectText", pause._effectButtonImage.transform);
            Press("ResumeButton", pause.transform, On(gm, "OnResumeButtonClick"));
            Press("HowToButton", pause.transform, On(gm, "OnHowToButtonClick"));
            Press("ComicButton", pause.transform, On(gm, "OnCartoonButtonClick"));
            Press("HomeButton", pause.transform, On(gm, "OnHomeButtonClick"));
            // The quit panel is a bare node with no script. Its buttons call the manager directly.
            GameObject quit = Node("QuitPanel", ui);
            Label("QuitText", quit.transform, "GO BACK TO THE MENU?");
            Press("QuitOKButton", quit.transform, On(gm, "OnQuitButtonClick"));
            Press("QuitCancelButton", quit.transform, On(gm, "OnCancelButtonClick"));
            CHowToPanel howTo = HowTo(ui, effects, On(gm, "OnHowToOKButtonClick"));
            // The how-to panel is deactivated right after it is built, so it starts hidden like
            // the input, hint and pet panels.
            howTo.gameObject.SetActive(false);
            var comic = Add<CCartoonPanel>("ComicPanel", ui);
            comic._effectSounds = effects;
            // Comic pages are named by scene, so each round and the tutorial get their own four
            // pages, from `EasyGame comic 1` to `EasyGame comic 4`.
            comic._cartoonSprites = Enumerable.Range(1, 4).Select(i => Art(scene + " comic " + i)).ToArray();
            comic._toonImage = Picture("ComicPage", comic.transform);
            comic._prevButton = Press("ComicPrevButton", comic.transform, comic.OnPrevButtonClick);
            comic._nextButton = Press("ComicNextButton", comic.transform, comic.OnNextButtonClick);
            comic._OKButton = Press("ComicOKButton", comic.transform, comic.OnOKButtonClick);
            comic._toggle = Add<Toggle>("DontShowAgain", comic.transform);
            comic._continueText = Label("DontShowAgainText", comic.transform, "DON'T SHOW AGAIN");

            // game over and the panels of a death that an item or the pet saves
            var gameover = Add<CGameoverPanel>("GameoverPanel", ui);
            gameover._distanceText = Label("GameoverDistance", gameover.transform);
            gameover._bestDisText = Label("GameoverBest", gameover.transform);
            var damnit = Add<CDamnitPanel>("DamnitPanel", gameover.transform);
            gameover._damnit = damnit.gameObject;
            damnit._anim = damnit.gameObject.AddComponent<Animator>();
            damnit._anim2 = Add<Animator>("Film", damnit.transform);
            gameover._gameover = Node("ResultPanel", gameover.transform);
            Button continueButton = Press("ContinueButton", gameover._gameover.transform, On(gm, "OnContinueButtonClick"));
            Press("MenuButton", gameover._gameover.transform, On(gm, "OnQuitButtonClick"));
            // Only the rounds get a rank button on the result panel.
            if (!tutorial) Press("RankButton", gameover._gameover.transform, On(gm, "OnRankButtonClick"));
            var useItem = Add<CUseItemPanel>("UseItemPanel", ui);
            useItem.items = Arts(Items);
            useItem._itemImage = Picture("UsedItemImage", useItem.transform);
            Press("UseItemOKButton", useItem.transform, On(gm, "OnUseItemOKButtonClick"));
            var usePet = Add<CUsePetPanel>("UsePetPanel", ui, false);
            // Three pet sprite groups, from `PetNames` 0, 1 and 2, lining up with the easy, normal
            // and hard pet prefab groups that `RoundWorld` builds.
            Wire(usePet, new { _easyPets = Arts(PetNames(0)), _normalPets = Arts(PetNames(1)), _hardPets = Arts(PetNames(2)) });
            usePet._petImage = Picture("UsedPetImage", usePet.transform);
            Press("UsePetOKButton", usePet.transform, On(gm, "OnUseItemOKButtonClick"));

            var back = Add<CGameBack>("GameBack", ui);
            Wire(back, new { _inputPanel = input.gameObject, _pausePanel = pause.gameObject, _gameoverPanel = gameover.gameObject, _getItemPanel = card.gameObject, _howToPanel = howTo.gameObject, _quitPanel = quit, _cartoonPanel = comic.gameObject, _effectSounds = effects });

            // the player, its items and effects
            CPlayerItem[] playerItems = new[] { "MoneyItem", "PoliceItem", "FallItem", "ColorItem" }.Select((name, i) =>
            {
                GameObject go = Thing(name, player.transform, active: false);
                var item = go.AddComponent<CPlayerItem>();
                item._sRenderer = go.AddComponent<SpriteRenderer>();
                item.itemSprites = Blanks(5);
                return item;
            }).ToArray();
            // Each effect waits 1.5 seconds and is turned into a template. The jump and land
            // effects are both built this way.
            GameObject Effect(string name)
            {
                GameObject effect = Thing(name);
                effect.AddComponent<SpriteRenderer>();
                effect.AddComponent<CEffect>()._waitSeconds = 1.5f;
                return Prefab(effect);
            }
            GameObject trajectoryPoint = Thing("TrajectoryPoint");
            trajectoryPoint.AddComponent<SpriteRenderer>();
            GameObject jumpEffectPoint = Thing("JumpEffectPoint", player.transform);
            // Pets follow a point 1.5 units behind and 1 unit above the player.
            Thing("PetPoint", player.transform, "PET_POINT").transform.localPosition = new Vector3(-1.5f, 1, 0);
            Wire(playerScript, new
            {
                _spinnerImage = spinner,
                _spinImage = Picture("SpinImage", ui),
                _spinnerSprites = Arts("colour 0", "colour 1", "colour 2", "colour 3"),
                _arrowKind = Arts("arrow", "arrow full"),
                _pausePanel = pause.gameObject,
                _howToPanel = howTo.gameObject,
                _cartoonPanel = comic.gameObject,
                _uhoh = uhoh,
                _scoreText = score,
                Sprite_0 = Blanks(5),
                Sprite_1 = Blanks(5),
                Sprite_2 = Blanks(5),
                Sprite_3 = Blanks(5),
                _numOfTrajectoryPoints = 10,
                _trajectoryPointPrefab = Prefab(trajectoryPoint),
                _pauseButtonPointer = pausePointer,
                _inputButtonPointer = inputPointer,
                _helpButtonPointer = helpPointer,
                _transformAnim = player.AddComponent<Animator>(),
                _arrowImage = arrow,
                _moneyItem = playerItems[0],
                _policeItem = playerItems[1],
                _fallItem = playerItems[2],
                _colorItem = playerItems[3],
                _jumpEffectPrefs = new[] { Effect("JumpEffect"), Effect("LandEffect") },
                _jumpEffectPoint = jumpEffectPoint,
                _audioSource = player.AddComponent<AudioSource>(),
                _audioClips = new[] { new AudioClip(), new AudioClip() },
                _transFormAudio = player.AddComponent<AudioSource>(),
            });

            Wire(gm, new
            {
                _hintPanel = hint,
                _letterPanel = letters,
                _inputPanel = input.gameObject,
                _pausePanel = pause.gameObject,
                _gameoverPanel = gameover.gameObject,
                _useItemPanel = useItem.gameObject,
                _usePetPanel = usePet.gameObject,
                _howToPanel = howTo.gameObject,
                _quitPanel = quit,
                _cartoonPanel = comic.gameObject,
                _timeText = time,
                _sensitivityText = sensitivity,
                _slider = slider,
                _itemText = Label("ItemText", ui),
                _itemImage = Picture("ItemImage", ui),
                _itemKeyboardText = keyboard,
                _itemGoldText = gold,
                _moneyItem = playerItems[0],
                _policeItem = playerItems[1],
                _fallItem = playerItems[2],
                _colorItem = playerItems[3],
                _continueButton = continueButton,
                _effectSounds = effects,
                _bgmSounds = music,
                _itemImages = itemsOn,
            });
            // The manager and player are held as plain Components because their types differ
            // between rounds and the tutorial, so these cross-links are set by field name.
            gm.GetType().GetField("_player").SetValue(gm, playerScript);
            playerScript.GetType().GetField("_gameManager").SetValue(playerScript, gm);
            // The input panel's link to the manager uses a different field name in the tutorial.
            input.GetType().GetField(tutorial ? "_gameManagerT" : "_gameManager").SetValue(input, gm);

            // the camera: it follows the player, and a player that falls into its lower edge dies
            GameObject cameraObject = Thing("MainCamera", tag: "MainCamera");
            cameraObject.transform.position = new Vector3(-Distance, -0.4f, -10);
            cameraObject.AddComponent<Camera>();
            // A 40 by 1 box sitting 6 units below the camera centre, moving with the camera.
            BoxCollider2D edge = cameraObject.AddComponent<BoxCollider2D>();
            edge.size = new Vector2(40, 1);
            edge.offset = new Vector2(0, -6);
            Component follow = cameraObject.AddComponent(tutorial ? typeof(CFollowCameraT) : typeof(CFollowCamera));
            // Follows the player with an offset of (2, 1, 0), smoothing position and size by 0.1.
            Wire(follow, new { _gameManager = gm, _targetPlayer = player.transform, _offset = new Vector3(2, 1, 0), _smoothValue = 0.1f, _sizeSmoothValue = 0.1f });
            playerScript.GetType().GetField("_followCamera").SetValue(playerScript, follow);

            if (tutorial) TutorialWorld((CGameManagerT)gm, (CPlayerT)playerScript, howTo.gameObject);
            else RoundWorld(scene, (CGameManager)gm, (CPlayer)playerScript, input.gameObject, effects);
            World.Begin();
        }

        static void RoundWorld(string scene, CGameManager gm, CPlayer player, GameObject inputPanel, CEffectSounds effects)
        {
            // Order matters to `Ground`: letter, keyboard, then gold worth 10, 30 and 100.
            GameObject[] items =
            {
                Prefab(Item<CItem>("LetterPiece", 0)), Prefab(Item<CItem>("Keyboard", 1)),
                Prefab(Item<CItem>("Gold", 2, 10)), Prefab(Item<CItem>("Gold", 2, 30)), Prefab(Item<CItem>("Gold", 2, 100)),
            };
            GameObject Cloud(bool front)
            {
                GameObject cloud = Thing("Cloud");
                Wire(cloud.AddComponent<CCloud>(), new { isFront = front, speed = 0.5f, _anim = cloud.AddComponent<Animator>() });
                return Prefab(cloud);
            }
            // One front cloud and one back cloud template, moving at speed 0.5.
            GameObject[] clouds = { Cloud(true), Cloud(false) };
            GameObject enemy1 = Thing("Enemy", tag: "ENEMY");
            Body<CEnemy1>(enemy1);
            GameObject enemy2 = Thing("Enemy2", tag: "ENEMY");
            Body<CEnemy2>(enemy2)._enemy2 = enemy2.AddComponent<SkeletonAnimation>();

            var generator = Thing("GroundGenerator", tag: "GROUND_GENERATOR").AddComponent<CGroundGenerator>();
            generator.distance = Distance;
            // Seven templates in a fixed order: index 0 is the normal ground, 1 to 4 are special
            // colours 0 to 3, 5 is `Enemy` and 6 is `Enemy2`.
            generator.GroundPrefabs = new[] { Prefab(Ground("Ground", -1, items, clouds)) }
                .Concat(Enumerable.Range(0, 4).Select(type => Prefab(Ground("SpecialGround", type, items, clouds))))
                .Concat(new[] { Prefab(enemy1), Prefab(enemy2) }).ToArray();
            GameObject start = Ground("StartGround", -1, items, clouds);
            // The start ground is live, not a template, and sits right under the player's starting
            // x.
            start.transform.position = new Vector3(-Distance, -2.4f, 0);
            start.AddComponent<CStartGround>();
            player._groundGenerator = generator;

            GameObject floating = Thing("FloatingEnemy");
            Body<CFloatingEnemy>(floating, 1, 1);
            GameObject message = Thing("Message", floating.transform);
            Wire(floating.GetComponent<CFloatingEnemy>(), new
            {
                WAIT_TIME = 2,
                _enemy = floating.AddComponent<SkeletonAnimation>(),
                _messageRenderer = message.AddComponent<SpriteRenderer>(),
                messageSprites = Arts("got you", "missed"),
                _audioSource = floating.AddComponent<AudioSource>(),
            });
            var floatingManager = Thing("FloatingEnemyManager").AddComponent<CFloatingEnemyManager>();
            GameObject spawn = Thing("FloatingEnemySpawn");
            spawn.transform.position = new Vector3(-2 * Distance, 3, 0);
            // Spawns at (-6, 3). Floating enemies are switched off only in `EasyGame`.
            Wire(floatingManager, new { _spawnPos = spawn, _floatingEnemyPrefab = Prefab(floating), _groundGenerator = generator, isFloatingEnemyOn = scene != "EasyGame", _inputPanel = inputPanel });
            // One manager is shared by the game manager and the player.
            gm._floatingEnemyManager = player._floatingEnemyManager = floatingManager;

            var pets = Thing("PetManager").AddComponent<CPetManager>();
            // Nine pets per group. A pet's single percent goes to each mistake its kind covers:
            // for example, kind 4 at 30 gives fall 30 and police 30, with colour 0.
            GameObject[] PetPrefabs(int group) => Enumerable.Range(0, 9).Select(i =>
            {
                PetContent content = CPetInfo.petInfo.GetPetInfo(group, i);
                GameObject go = Thing("Pet " + content.name);
                go.AddComponent<SpriteRenderer>();
                var pet = go.AddComponent<CPet>();
                pet._smoothValue = 0.1f;
                // kind: 0 wrong colour, 1 fall, 2 enemy, 3 wrong colour and fall, 4 fall and enemy, 5 enemy and wrong colour
                pet._colorMistakeLivePercent = content.kind == 0 || content.kind == 3 || content.kind == 5 ? content.percent : 0;
                pet._fallMistakeLivePercent = content.kind == 1 || content.kind == 3 || content.kind == 4 ? content.percent : 0;
                pet._policeMistakeLivePercent = content.kind == 2 || content.kind == 4 || content.kind == 5 ? content.percent : 0;
                return Prefab(go);
            }).ToArray();
            Wire(pets, new { _easyPetPrefs = PetPrefabs(0), _normalPetPrefs = PetPrefabs(1), _hardPetPrefs = PetPrefabs(2) });
            gm._petManager = pets;

            gm._unityAdsManager = Thing("UnityAds").AddComponent<CUnityAdsManager>();
            Wire(gm._unityAdsManager, new { _gameManager = gm, _androidGameId = "YOUR_ANDROID_GAME_ID" });
            Thing("Cheat").AddComponent<CCheat>()._player = player;
            GameObject tile = Thing("BackgroundTile");
            tile.AddComponent<SpriteRenderer>();
            Thing("BackgroundTiles", player.transform).AddComponent<CPlayerFollowPos>()._backgroundPrefab = Prefab(tile);
            GameObject far = Thing("Background1"), near = Thing("Background2");
            Wire(far.AddComponent<CBackground1>(), new { _player = player, _anim = far.AddComponent<Animator>() });
            Wire(near.AddComponent<CBackground2>(), new { _player = player, _anim = near.AddComponent<Animator>() });
        }

        /// <summary>A short row of placed grounds with the tutorial's items, coins and checkpoints.</summary>
        static void TutorialWorld(CGameManagerT gm, CPlayerT player, GameObject howTo)
        {
            // The tutorial generator uses no templates. Its grounds are built in place and listed
            // in order.
            var generator = Thing("GroundGenerator", tag: "GROUND_GENERATOR").AddComponent<CGroundGeneratorT>();
            player._groundGenerator = generator;
            // Two null item templates and no clouds. With only two entries, tutorial grounds get
            // an empty gold list.
            GameObject[] none = { null, null };
            // platform: its colour (-1 normal) and the items it holds
            (int type, string[] items)[] row =
            {
                (-1, new string[0]), (-1, new[] { "letter" }), (0, new[] { "letter" }), (-1, new[] { "letter" }), (1, new[] { "letter" }),
                (-1, new[] { "letter" }), (2, new[] { "keyboard" }), (-1, new[] { "letter", "letter", "letter", "letter", "letter" }),
            };
            // Ground idx sits at x = (idx - 1) × 3, so ground 0 is at -3 under the player and
            // ground 7 is at 18. Each ground's `groundIdx` is set on whichever ground script it
            // carries.
            generator.GroundPrefabsList = row.Select((platform, idx) =>
            {
                GameObject ground = Ground(idx == 0 ? "StartGround" : platform.type < 0 ? "Ground" : "SpecialGround", platform.type, none, none);
                ground.transform.position = new Vector3((idx - 1) * Distance, -2.4f, 0);
                if (platform.type < 0) ground.GetComponent<CGround>().groundIdx = idx;
                else ground.GetComponent<CGroundSpecial>().groundIdx = idx;
                foreach (string item in platform.items)
                    Item<CItemT>(item == "letter" ? "LetterPiece" : "Keyboard", item == "letter" ? 0 : 1, 0, ground.transform.GetChild(0));
                return ground;
            }).ToList();
            // Four coins worth 50 each sit on the `GenPoint`s of grounds 1 to 4. They are built
            // inactive, and the manager holds them in `_coins`.
            gm._coins = Enumerable.Range(0, 4).Select(i =>
            {
                GameObject coin = Item<CItemT>("Coin", 2, 50, generator.GroundPrefabsList[i + 1].transform.GetChild(0));
                coin.SetActive(false);
                return coin;
            }).ToArray();
            // Six checkpoints, 0 to 5, at x = (i - 0.5) × 3, from -1.5 to 13.5, each halfway
            // between two grounds. Each is 0.5 wide and 10 tall, and knows its index and the
            // how-to panel.
            for (int i = 0; i <= 5; i++)
            {
                GameObject checkpoint = Thing("Checkpoint" + i);
                checkpoint.transform.position = new Vector3((i - 0.5f) * Distance, 0, 0);
                Body<CTutorialCol>(checkpoint, 0.5f, 10);
                Wire(checkpoint.GetComponent<CTutorialCol>(), new { _index = i, _howToPanel = howTo });
            }
        }
    }
}
