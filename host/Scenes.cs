/*
 * The host's scenes: builds each scene's objects in code as the engine would load them from the
 * scene files, with every scene-wired field the scripts use set. Art and sound are blank
 * placeholders; a sprite has a name only where the picture tells the player something.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>
        /// Dispatches on the scene name: only "Loading", "Menu" and "TutorialGame" have their own
        /// builders, and every other name, including an unknown or misspelled one, is built as a
        /// round by Round.
        /// </summary>
        internal static void Build(string scene)
        {
            switch (scene)
            {
                case "Loading": Loading(); break;
                case "Menu": Menu(); break;
                case "TutorialGame": Tutorial(); break;
                default: Round(scene); break;
            }
        }

        // ---------------------------------------------------------------- building blocks

        static GameObject Node(string name, Transform parent = null, bool active = true, string tag = null)
        {
            // Every node gets a RectTransform so UI components added to it can be laid out;
            // SetParent with worldPositionStays false keeps the node's local values, and a null
            // parent leaves it at the root.
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            // Setting the active state after parenting still lets callers hang children and
            // components on an inactive node, so panels that start hidden are fully wired before
            // they are shown.
            go.SetActive(active);
            if (tag != null) go.tag = tag;
            return go;
        }

        /// <summary>
        /// Each component gets a fresh node of its own, so two components built through Add never
        /// share a GameObject.
        /// </summary>
        static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component =>
            Node(name, parent, active).AddComponent<T>();

        static Text Label(string name, Transform parent, string text = "")
        {
            Text label = Add<Text>(name, parent);
            label.text = text;
            return label;
        }

        static Image Picture(string name, Transform parent, string sprite = null, bool active = true)
        {
            Image image = Add<Image>(name, parent, active);
            // With no sprite name, Art gives a nameless sprite, which stands for a blank picture.
            image.sprite = Art(sprite);
            return image;
        }

        /// <summary>
        /// Each button carries an Image on its own object; callers fetch it with
        /// GetComponent&lt;Image&gt;() to set or swap the button's picture.
        /// </summary>
        static Button Press(string name, Transform parent, UnityAction onClick, bool active = true)
        {
            GameObject go = Node(name, parent, active);
            go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            // A null listener leaves the button with no handler, for callers that attach one
            // themselves after the button exists.
            if (onClick != null) button.onClick.AddListener(onClick);
            return button;
        }

        /// <summary>
        /// Each call constructs a new Sprite, so arrays built from the same names still hold
        /// distinct objects.
        /// </summary>
        static Sprite Art(string name = null) => new Sprite(name);
        static Sprite[] Arts(params string[] names) => names.Select(Art).ToArray();
        static Sprite[] Blanks(int count) => Enumerable.Range(0, count).Select(i => Art()).ToArray();
        /// <summary>
        /// The order gold, police, fall, colour is the item index order: the menu's item buttons,
        /// the shop's steppers and the bag reward sprites all use the same index for the same item.
        /// </summary>
        static readonly string[] Items = { "gold item", "police item", "fall item", "color item" };
        /// <summary>
        /// Range('A', 26) promotes the char to the int 65 and yields 65 to 90, which cast back to
        /// char give the strings "A" to "Z".
        /// </summary>
        static readonly string[] Letters = Enumerable.Range('A', 26).Select(c => ((char)c).ToString()).ToArray();
        /// <summary>
        /// Reads nine names for the group from CPetInfo.petInfo, so that static must already be set
        /// when a menu is built; the sprites take the pet names so the picture identifies the pet.
        /// </summary>
        static string[] PetNames(int group) => Enumerable.Range(0, 9).Select(i => CPetInfo.petInfo.GetPetInfo(group, i).name).ToArray();

        static CEffectSounds Effects(Transform parent)
        {
            var sounds = Add<CEffectSounds>("EffectSounds", parent);
            // Six nameless clips fill _audioClips, and the AudioSource is added to the same object
            // as the sounds component.
            sounds._audioClips = Enumerable.Range(0, 6).Select(i => new AudioClip()).ToArray();
            sounds._audioSource = sounds.gameObject.AddComponent<AudioSource>();
            return sounds;
        }

        static CBgmSounds Music(Transform parent)
        {
            var music = Add<CBgmSounds>("Music", parent);
            music._audioClip = new AudioClip();
            music._audioSource = music.gameObject.AddComponent<AudioSource>();
            return music;
        }

        /// <summary>
        /// The page arrows go to the panel's own handlers, while the OK button runs the caller's
        /// handler, so the caller decides what closing the panel does.
        /// </summary>
        static CHowToPanel HowTo(Transform parent, CEffectSounds effects, UnityAction onOK)
        {
            var howTo = Add<CHowToPanel>("HowToPanel", parent);
            howTo._effectSounds = effects;
            howTo._currText = Label("HowToPage", howTo.transform);
            // Range(1, 5) yields 1 to 5, giving five page pictures named "how to page 1" to "how
            // to page 5", stored in that order.
            howTo.panels = Enumerable.Range(1, 5).Select(i => Picture("HowToPage" + i, howTo.transform, "how to page " + i).gameObject).ToArray();
            howTo._leftButton = Press("HowToLeftButton", howTo.transform, howTo.OnLeftButtonClick);
            howTo._rightButton = Press("HowToRightButton", howTo.transform, howTo.OnRightButtonClick);
            howTo._okButton = Press("HowToOKButton", howTo.transform, onOK);
            return howTo;
        }

        // ---------------------------------------------------------------- the first scene

        static void Loading()
        {
            var start = Add<CStartManager>("StartManager");
            // Setting the tag through the component changes the tag of its GameObject; Add takes
            // no tag argument, so it is set here.
            start.tag = "START_MANAGER";
            start._loadingText = Label("LoadingText", start.transform);

            // Unlike Node, this root is a plain GameObject with no RectTransform, and it carries
            // the four game-wide components together on one object.
            var root = new GameObject("Game", typeof(CUser), typeof(CWordManager), typeof(CPetInfo), typeof(CApplicationEvent));
            Node("GooglePlayManager", root.transform, tag: "GOOGLEPLAY_MANAGER").AddComponent<CGooglePlayManager>();
            Node("GoogleAds", root.transform, tag: "GOOGLE_ADS").AddComponent<CGoogleAdsManager>();
        }

        // ---------------------------------------------------------------- Menu

        static void Menu()
        {
            // Everything in the menu hangs under one root; the sound components are made first
            // because most panels built below take the effects, and Settings also takes the music.
            Transform ui = Node("Menu").transform;
            CEffectSounds effects = Effects(ui);
            CBgmSounds music = Music(ui);
            var menu = Add<CMenuManager>("MenuManager", ui);
            menu._effectSounds = effects;

            menu._goldText = Label("GoldText", ui);
            Press("GoldPlusButton", ui, menu.OnGoldPlusButtonClick);
            menu._goldItemText = Label("GoldItemCount", ui);
            menu._policeItemText = Label("PoliceItemCount", ui);
            menu._fallItemText = Label("FallItemCount", ui);
            menu._colorItemText = Label("ColorItemCount", ui);
            string[] itemButtons = { "GoldItem", "PoliceItem", "FallItem", "ColorItem" };
            menu._buttonItemImages = new Image[4];
            menu._itemImages = new Image[4];
            for (int i = 0; i < 4; i++)
            {
                // The index i is evaluated at the call, so each button keeps its own item index
                // rather than the loop's final value.
                Button button = Press(itemButtons[i] + "Button", ui, On(menu, "OnEquipItemButtonClick", i));
                menu._buttonItemImages[i] = button.GetComponent<Image>();
                // The button shows the plain item sprite, while a separate picture named with "
                // equipped" marks the equipped state.
                menu._buttonItemImages[i].sprite = Art(Items[i]);
                menu._itemImages[i] = Picture(itemButtons[i] + "Equipped", ui, Items[i] + " equipped");
            }
            // Each pair holds the plain sprite at index 0 and the " equipped" sprite at index 1,
            // for items in the order of Items.
            menu._goldSprite = Arts(Items[0], Items[0] + " equipped");
            menu._policeSprite = Arts(Items[1], Items[1] + " equipped");
            menu._fallSprite = Arts(Items[2], Items[2] + " equipped");
            menu._colorSprite = Arts(Items[3], Items[3] + " equipped");
            menu._infoText = Label("ItemInfoText", ui);

            // Groups 0, 1 and 2 fill the easy, normal and hard arrays with nine pet sprites each;
            // the nine matching icons are blank.
            menu._easyPet = Arts(PetNames(0));
            menu._normalPet = Arts(PetNames(1));
            menu._hardPet = Arts(PetNames(2));
            menu._easyPetIcon = Blanks(9);
            menu._normalPetIcon = Blanks(9);
            menu._hardPetIcon = Blanks(9);
            menu._nothing = Art("no pet");
            menu._nothingIcon = Art();
            menu._petImage = Picture("PetImage", ui);
            menu._petIcon = Picture("PetIcon", ui);
            menu._petNameText = Label("PetNameText", ui);
            menu._petContentText = Label("PetSkillText", ui);

            Press("PlayButton", ui, menu.OnGameSelectButtonClick);
            Press("SettingsButton", ui, menu.OnSettingsButtonClick);
            Press("PetButton", ui, menu.OnPetButtonClick);
            Press("ShopButton", ui, menu.OnShopButtonClick);
            Press("ComicButton", ui, menu.OnCartoonButtonClick);
            Press("RankButton", ui, menu.OnRankButtonClick);
            Press("AchievementButton", ui, menu.OnAchievementButtonClick);
            GameObject rate = Press("RateButton", ui, null).gameObject;
            // The RateGame component is added while the listener argument is evaluated, before
            // AddListener runs, which is why Press got a null listener above.
            rate.GetComponent<Button>().onClick.AddListener(rate.AddComponent<RateGame>().OnRateGameButtonClick);

            var back = Add<CMenuBack>("MenuBack", ui);
            back._effectSounds = effects;
            // The chained assignment hands one panel object to both the menu manager and the back
            // handler, so both act on the same instance.
            menu._settingsPanel = back._settingsPanel = Settings(ui, effects, music, back);
            menu._gameSelectPanel = back._gameSelectPanel = GameSelect(ui, menu, back);
            menu._petPanel = back._petPanel = Pets(ui, menu, effects, back);
            menu._shopPanel = back._shopPanel = Shop(ui, menu, effects, back);
            menu._cartoonPanel = back._cartoonPanel = Comics(ui, effects, back);
            // The bag-open panel is only given to the back handler; the menu manager gets no
            // reference to it.
            back._bagOpenPanel = Bags(ui, menu, effects);
            // The quit panel is a plain node whose OK and cancel buttons both report to the back
            // handler.
            back._quitPanel = Node("QuitPanel", ui);
            Label("QuitText", back._quitPanel.transform, "DO YOU WANT TO QUIT?");
            Press("QuitOKButton", back._quitPanel.transform, back.OnQuitPanelOKButtonClick);
            Press("QuitCancelButton", back._quitPanel.transform, back.OnQuitPanelCancelButtonClick);
        }

        static GameObject Settings(Transform ui, CEffectSounds effects, CBgmSounds music, CMenuBack back)
        {
            var settings = Add<CSettingsPanel>("SettingsPanel", ui);
            Transform panel = settings.transform;
            settings._effectSounds = effects;
            settings._bgmSounds = music;
            // The music and effect buttons' Images are kept so the settings panel can restyle
            // them, and each button's text label is built as a child of that button.
            settings._musicButtonImage = Press("MusicButton", panel, settings.OnMusicButtonClick).GetComponent<Image>();
            settings._musicButtonText = Label("MusicText", settings._musicButtonImage.transform);
            settings._effectButtonImage = Press("EffectButton", panel, settings.OnEffectButtonClick).GetComponent<Image>();
            settings._effectButtonText = Label("EffectText", settings._effectButtonImage.transform);
            Press("HowToButton", panel, settings.OnHowToButtonClick);
            Press("CreditsButton", panel, settings.OnCreditsButtonClick);
            // Leaving settings goes through the shared back handler rather than the settings panel
            // itself.
            Press("SettingsBackButton", panel, back.OnSettingsPanelBackButtonClick);
            // The how-to panel sits inside the settings panel and closes through the settings
            // panel's own OK handler.
            settings._howToPanel = HowTo(panel, effects, settings.OnHowToPanelOKButtonClick).gameObject;
            settings._creditsPanel = Node("CreditsPanel", panel);
            Label("CreditsText", settings._creditsPanel.transform, "CREDITS");
            Press("CreditsOKButton", settings._creditsPanel.transform, settings.OnCreditsOKButtonClick);
            return settings.gameObject;
        }

        static GameObject GameSelect(Transform ui, CMenuManager menu, CMenuBack back)
        {
            var select = Add<CGameSelectPanel>("GameSelectPanel", ui);
            Transform panel = select.transform;
            select._menuManager = menu;
            Press("TutorialButton", panel, select.OnTutorialButtonClick);
            // The three mode buttons are kept in order newbie, amateur, professional; the tutorial
            // button above is outside this array and gets no lock or record.
            Button[] modes =
            {
                Press("NewbieButton", panel, select.OnNewbieButtonClick),
                Press("AmateurButton", panel, select.OnAmateurButtonClick),
                Press("ProfessionalButton", panel, select.OnProfessionalButtonClick),
            };
            // Names are derived by replacement, for example "NewbieButton" gives a lock node
            // "NewbieLock" under the button and a record label "NewbieRecord" under the panel, so
            // both arrays follow the order of modes.
            select._lockImages = modes.Select(b => Node(b.name.Replace("Button", "Lock"), b.transform)).ToArray();
            select._recordTexts = modes.Select(b => Label(b.name.Replace("Button", "Record"), panel)).ToArray();
            Press("GameSelectBackButton", panel, back.OnGameSelectPanelBackButtonClick);
            return select.gameObject;
        }

        static GameObject Pets(Transform ui, CMenuManager menu, CEffectSounds effects, CMenuBack back)
        {
            var pets = Add<CPetPanel>("PetPanel", ui);
            Transform panel = pets.transform;
            pets._menuManager = menu;
            pets._effectSounds = effects;
            pets._backImage = Picture("PetBackground", panel);
            // Three blank backgrounds and, below, three blank heading sprites match the three
            // group buttons.
            pets._backgroundSprites = Blanks(3);
            pets._topText = Label("PetGroupText", panel);
            pets._topTextImage = Picture("PetGroupImage", panel);
            pets._topTextSprites = Blanks(3);
            pets._requirementsText = Label("PetRequirementsText", panel);
            string[] groups = { "NewbiePetsButton", "AmateurPetsButton", "ProfessionalPetsButton" };
            // The group buttons pass indices 0, 1 and 2 to OnChangeButtonClick.
            for (int i = 0; i < 3; i++) Press(groups[i], panel, On(pets, "OnChangeButtonClick", i));
            pets._petImages = new CPetImage[9];
            for (int i = 0; i < 9; i++)
            {
                var pet = pets._petImages[i] = Add<CPetImage>("Pet" + i, panel);
                // The slot's _index equals the index its button passes to OnPetButtonClick, so
                // both identify the same one of the nine slots.
                pet._index = i;
                pet._petImage = Press("Pet" + i + "Button", pet.transform, On(pets, "OnPetButtonClick", i)).GetComponent<Image>();
                pet._nameText = Label("Pet" + i + "Name", pet.transform);
                pet._skillText = Label("Pet" + i + "Skill", pet.transform);
                // Each slot holds three sprites named "equipped" and three named "owned", plus one
                // "not owned" sprite.
                pet._ablePetSprite = Arts("equipped", "equipped", "equipped");
                pet._disAblePetSprite = Arts("owned", "owned", "owned");
                pet._questionSprite = Art("not owned");
            }
            Press("PetBackButton", panel, back.OnPetPanelBackButtonClick);
            return pets.gameObject;
        }

        static GameObject Shop(Transform ui, CMenuManager menu, CEffectSounds effects, CMenuBack back)
        {
            var shop = Add<CShopPanel>("ShopPanel", ui);
            Transform panel = shop.transform;
            shop._effectSounds = effects;
            shop._scrollRect = Add<ScrollRect>("ShopScroll", panel);
            // Of the three tabs under the scroll view only the first is active, and the scroll
            // view's content starts on it.
            shop._rectTransforms = new[] { "PackagesTab", "ItemsTab", "GoldTab" }
                .Select((tab, i) => (RectTransform)Node(tab, shop._scrollRect.transform, i == 0).transform).ToArray();
            shop._scrollRect.content = shop._rectTransforms[0];
            string[] tabButtons = { "PackagesButton", "ItemsButton", "GoldButton" };
            // The tab buttons pass indices 0, 1 and 2 to OnItemButtonClick, matching the order of
            // _rectTransforms.
            for (int i = 0; i < 3; i++) Press(tabButtons[i], panel, On(shop, "OnItemButtonClick", i));
            Press("ShopBackButton", panel, back.OnShopPanelBackButtonClick);
            // The purchase manager is built as a sibling of the shop panel under the menu root,
            // not inside the shop.
            var store = Add<CPurchaseManager>("PurchaseManager", ui);
            store._menuManager = menu;

            Transform packages = shop._rectTransforms[0];
            // The packages tab holds the remove-ads offer, the starter pack and the two weekly
            // offers; only remove-ads gets a restore button.
            var ads = store._adsBuy = Add<CContentAdsBuy>("RemoveAds", packages);
            ads._productId = CPurchaseManager.REMOVE_ADS;
            ads._effectSounds = effects;
            ads._purchaseManager = store;
            ads._purchaseButton = Press("RemoveAdsBuyButton", ads.transform, ads.OnConsumableBuyButtonClick);
            ads._buttonText = Label("RemoveAdsBuyText", ads._purchaseButton.transform);
            ads._restoreButton = Press("RemoveAdsRestoreButton", ads.transform, ads.OnRestoreButtonClick);
            var starter = store._starterBuy = Add<CContentStarterBuy>("StarterPack", packages);
            starter._productId = CPurchaseManager.STARTER_PACK;
            starter._effectSounds = effects;
            starter._purchaseManager = store;
            starter._purchaseButton = Press("StarterBuyButton", starter.transform, starter.OnConsumableBuyButtonClick);
            starter._buttonText = Label("StarterBuyText", starter._purchaseButton.transform);
            // The local function captures packages, effects and store, so both weekly offers share
            // them; the index 0 is given to the item offer and 1 to the gold offer.
            CContentInBuy Weekly(string name, string productId, int index)
            {
                var weekly = Add<CContentInBuy>(name, packages);
                weekly._productId = productId;
                weekly.weeklyIndex = index;
                weekly._effectSounds = effects;
                weekly._purchaseManager = store;
                weekly._informText = Label(name + "Countdown", weekly.transform);
                weekly._purchaseButton = Press(name + "BuyButton", weekly.transform, weekly.OnConsumableBuyButtonClick);
                weekly._buttonText = Label(name + "BuyText", weekly._purchaseButton.transform);
                return weekly;
            }
            store._weeklyItemBuy = Weekly("WeeklyItem", CPurchaseManager.WEEKLY_ITEM, 0);
            store._weeklyGoldBuy = Weekly("WeeklyGold", CPurchaseManager.WEEKLY_GOLD, 1);

            string[] kinds = { "GoldItem", "PoliceItem", "FallItem", "ColorItem" };
            for (int i = 0; i < 4; i++)
            {
                // Each stepper's itemIdx follows the order of kinds, which matches Items; its buy
                // text is a child of its buy button.
                var stepper = Add<CContentItemBuy>(kinds[i] + "Shop", shop._rectTransforms[1]);
                stepper.itemIdx = i;
                stepper._menuManager = menu;
                stepper._effectSounds = effects;
                stepper._quantityText = Label(kinds[i] + "Quantity", stepper.transform);
                Press(kinds[i] + "MinusButton", stepper.transform, stepper.OnMinusButtonClick);
                Press(kinds[i] + "PlusButton", stepper.transform, stepper.OnPlusButtonClick);
                stepper._buttonText = Label(kinds[i] + "BuyText", Press(kinds[i] + "BuyButton", stepper.transform, stepper.OnBuyButtonClick).transform);
            }
            var bundle = Add<CContentItemGoldBuy>("Bundle", shop._rectTransforms[1]);
            bundle._menuManager = menu;
            bundle._effectSounds = effects;
            // The bundle's text is fixed here rather than set by the bundle component.
            Label("BundleText", bundle.transform, "5 OF EACH ITEM | 1000 G BUY");
            Press("BundleBuyButton", bundle.transform, bundle.OnBuyButtonClick);

            foreach (string productId in new[] { CPurchaseManager.GOLD_3000, CPurchaseManager.GOLD_10000, CPurchaseManager.GOLD_30000 })
            {
                // The name takes the part after the first underscore, so an id such as "a_3000_b"
                // gives "Gold3000"; an id with no underscore would throw here.
                string name = "Gold" + productId.Split('_')[1];
                var gold = Add<CContentBuy>(name, shop._rectTransforms[2]);
                gold._productId = productId;
                gold._effectSounds = effects;
                gold._purchaseManager = store;
                // Gold products keep only the buy button's label; the button itself is not stored
                // on the component.
                gold._buttonText = Label(name + "BuyText", Press(name + "BuyButton", gold.transform, gold.OnConsumableBuyButtonClick).transform);
            }
            return shop.gameObject;
        }

        static GameObject Comics(Transform ui, CEffectSounds effects, CMenuBack back)
        {
            var comics = Add<CMenuCartoonPanel>("ComicPanel", ui);
            comics._effectSounds = effects;
            comics._lockImages = new GameObject[5];
            comics._cartoonPanel = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                // Each comic button passes its index; its lock is a child of the button, and its
                // panel holds the page picture and an OK button that all five panels share as a
                // handler.
                Button button = Press("Comic" + i + "Button", comics.transform, On(comics, "OnCartoonButtonClick", i));
                comics._lockImages[i] = Node("Comic" + i + "Lock", button.transform);
                comics._cartoonPanel[i] = Node("Comic" + i + "Panel", comics.transform);
                Picture("ComicPage", comics._cartoonPanel[i].transform, "comic " + i);
                Press("ComicOKButton", comics._cartoonPanel[i].transform, comics.OnCartoonOkButtonClick);
            }
            Press("ComicBackButton", comics.transform, back.OnCartoonPanelBackButtonClick);
            return comics.gameObject;
        }

        static GameObject Bags(Transform ui, CMenuManager menu, CEffectSounds effects)
        {
            var open = Add<CBagOpenPanel>("BagOpenPanel", ui);
            Transform panel = open.transform;
            open._menuManager = menu;
            open._effectSounds = effects;
            // These pet sprites are built anew, so they are separate objects from the menu's pet
            // sprites even though the names match.
            open._easyPets = Arts(PetNames(0));
            open._normalPets = Arts(PetNames(1));
            open._hardPets = Arts(PetNames(2));

            open._firstPanel = Node("BagFirstPanel", panel);
            open._bagImage = Picture("BagOpenImage", open._firstPanel.transform);
            open._remainTimeText = Label("BagRemainTime", open._firstPanel.transform);
            open._openButtonText = Label("BagOpenText", Press("BagOpenButton", open._firstPanel.transform, open.OnOpenButtonClick).transform);
            Press("BagBackButton", open._firstPanel.transform, open.OnBackButtonClick);

            var second = Add<CBagOpenSecondPanel>("BagSecondPanel", panel);
            open._secondPanel = second.gameObject;
            second._bagOpenPanel = open;
            second.bagImage = Picture("BagBurstImage", second.transform);
            second._pung = Art("bag burst");
            second._anim = second.gameObject.AddComponent<Animator>();
            // The "Open" entry lists the sprite-change handler and then the done handler, in that
            // order.
            second._anim.events["Open"] = new[] { "OnOpenAnimationSpriteChange", "OnOpenAnimationDone" };

            // the reward panels: gold, then items, then a pet
            GameObject Rewards<T>(string kind, int count) where T : Component
            {
                // T differs between the two reward panels and is known only as a Component, so its
                // fields cannot be assigned directly; they are handed to Wire by name in an
                // anonymous object.
                T rewards = Add<T>("Bag" + kind + "Panel", panel);
                Wire(rewards, new
                {
                    _bagOpenPanel = open,
                    _effectSounds = effects,
                    _itemSprites = Arts(Items),
                    _itemImages = Enumerable.Range(0, count).Select(i => Picture(kind + "RewardImage" + i, rewards.transform, i == 0 ? "gold" : null)).ToArray(),
                    _itemTexts = Enumerable.Range(0, count).Select(i => Label(kind + "RewardText" + i, rewards.transform)).ToArray(),
                });
                Press(kind + "OKButton", rewards.transform, On(rewards, "OnOKButtonClick"));
                return rewards.gameObject;
            }
            // The special panel gets four reward slots and the normal panel three.
            open._specialPanel = Rewards<CBagOpenSpecialPanel>("Special", 4);
            open._normalPanel = Rewards<CBagOpenNormalPanel>("Normal", 3);

            var bags = Add<CBagPanel>("Bags", ui);
            bags._bags = new CBag[6];
            for (int i = 0; i < 6; i++)
            {
                var bag = bags._bags[i] = Add<CBag>("Bag" + i, bags.transform);
                bag.bagIndex = i;
                bag._effectSounds = effects;
                bag._bagOpenPanel = open.gameObject;
                bag._bagOpenPanelScript = open;
                // Index 0 to 5 are the six bag pictures and index 6 is the empty slot; the bag's
                // image is its own button's Image.
                bag._bagSprites = Arts("bag 0", "bag 1", "bag 2", "bag 3", "bag 4", "bag 5", "empty slot");
                bag._button = Press("Bag" + i + "Button", bag.transform, bag.OnBagButtonClick);
                bag._bagImage = bag._button.GetComponent<Image>();
                bag._countDownText = Label("Bag" + i + "Time", bag.transform);
            }
            // The bag-open panel is returned for the back handler, while the bags panel is
            // reachable only under the menu root.
            return open.gameObject;
        }
    }
}
