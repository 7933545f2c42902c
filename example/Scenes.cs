/*
 * Builds the scenes that Unity would load from scene files: the objects named as the scripts find
 * them, the inspector values, and what each control's onClick runs. Sprites and audio clips are
 * blank placeholders named for what they show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Every object here is found later by name through GameObject.Find, so both the names and the
    /// order of creation matter. A lookup such as GameObject.Find("settings") inside a setter only
    /// works because Common has already made that object.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Only scenes 0, 2, 3 and 4 get objects, and any other index builds an empty scene. Scene
        /// 0, which Device.Open loads first, holds only the music object carrying fireBaseManager.
        /// </summary>
        public static void Build(int index)
        {
            switch (index)
            {
                case 0:
                    Make("BGmusic").With<AudioSource>().gameObject.With<fireBaseManager>();
                    break;
                case 2:
                    Dashboard();
                    break;
                case 3:
                    RoomChoice();
                    break;
                case 4:
                    Match();
                    break;
            }
        }

        static GameObject Make(string name, GameObject parent = null) => new GameObject(name, parent);

        /// <summary>
        /// The sprite carries nothing but its name, which is what Show prints as "image
        /// &lt;name&gt;".
        /// </summary>
        static Sprite Sprite(string name) => new Sprite { name = name };

        /// <summary>
        /// The setter runs after AddComponent and before the component is returned. Callers can
        /// therefore configure the component inline and chain .gameObject.With&lt;...&gt;() for
        /// another one.
        /// </summary>
        static T With<T>(this GameObject go, Action<T> set = null) where T : Component, new()
        {
            T c = go.AddComponent<T>();
            set?.Invoke(c);
            return c;
        }

        /// <summary>
        /// A label built with enabled false is left out of Show's output, which lists only enabled
        /// Text.
        /// </summary>
        static Text Label(string name, GameObject parent, string text = "", bool enabled = true) =>
            Make(name, parent).With<Text>(t => { t.text = text; t.enabled = enabled; });

        /// <summary>
        /// Each control gets an Image whose sprite is named after the control, so Tap's
        /// image-enabled check applies to it. When onClick is null, as for playFriends, a tap
        /// passes every check and runs nothing. When interactable is false, Tap logs "&lt;name&gt;
        /// takes no tap" instead.
        /// </summary>
        static Button Tappable(string name, GameObject parent, Action onClick, bool interactable = true)
        {
            GameObject go = Make(name, parent);
            go.With<Image>(i => i.sprite = Sprite(name));
            return go.With<Button>(b => { b.onClick = onClick; b.interactable = interactable; });
        }

        /// <summary>
        /// The GraphicRaycaster is enabled only when takesInput is true. Tap refuses any control
        /// whose nearest parent Canvas has it disabled, so controls on settings, info and dialog
        /// take no tap until something enables that raycaster.
        /// </summary>
        static Canvas Panel(string name, GameObject parent = null, bool takesInput = false)
        {
            GameObject go = Make(name, parent);
            go.With<GraphicRaycaster>(r => r.enabled = takesInput);
            go.With<Animator>();
            return go.With<Canvas>();
        }

        // The main Canvas, the splash and the settings panel of scenes 2, 3 and 4; settingsButton
        // runs show, then settings.setInteractive.
        static GameObject Common(Action show)
        {
            // The main canvas is the only panel that takes input from the start; every scene
            // control parented to it can be tapped at once.
            Canvas canvas = Panel("Canvas", takesInput: true);
            canvas.gameObject.With<AudioSource>();
            Make("splash").With<Animator>();
            GameObject panel = Panel("settings").gameObject;
            settings s = panel.With<settings>(p => p.Other = canvas);
            // Each handler looks its slider up by name when it runs. Tap sets slider.value before
            // invoking onValueChanged, so the handler sees the new value.
            Make("musicSlider", panel).With<Slider>().onValueChanged = () => s.musicChange(GameObject.Find("musicSlider").GetComponent<Slider>());
            Make("audioSlider", panel).With<Slider>().onValueChanged = () => s.audioFXChange(GameObject.Find("audioSlider").GetComponent<Slider>());
            Tappable("settingsClose", panel, () => { s.hide(); s.setInteractive(); });
            Tappable("clearData", panel, s.clearUserData);
            Tappable("editProfile", panel, s.editProfile);
            // show is passed as a lambda because the scene's own component (dashboard, ChooseRoom
            // or gameController) is not yet made when Common runs. The lambda reads that variable
            // only when the button is tapped.
            Tappable("settingsButton", canvas.gameObject, () => { show(); s.setInteractive(); });
            return canvas.gameObject;
        }

        static void Dashboard()
        {
            // d stays null until the assignment below, and the closure given to Common reads it at
            // tap time, so a tap always reaches the finished dashboard.
            dashboard d = null;
            GameObject canvas = Common(() => d.showSettings());
            Canvas info = Panel("info");
            infocan i = info.gameObject.With<infocan>(p => p.Other = canvas.GetComponent<Canvas>());
            Tappable("infoClose", info.gameObject, () => { i.hide(); i.setInteractive(); });
            d = Make("dashboard", canvas).With<dashboard>(p =>
            {
                // Four blank avatars, named avatar0 to avatar3.
                p.possibleAvatar = Enumerable.Range(0, 4).Select(n => Sprite("avatar" + n)).ToArray();
                p.settings = GameObject.Find("settings").GetComponent<Canvas>();
                p.info = info;
                p.GameVersion = "1.0";
            });
            d.NameTXT = Label("Name", canvas).gameObject;
            d.playerAvatar = Make("Avatar", canvas);
            d.playerAvatar.With<Image>();
            d.coins = Label("coins", canvas);
            d.level = Label("level", canvas);
            Tappable("playAI", canvas, d.PlayVsAI);
            // Tapping playFriends passes Tap's checks and does nothing, because its onClick is
            // null.
            Tappable("playFriends", canvas, null);
            Tappable("playOnline", canvas, d.chooseRoom);
            // Built non-interactable, so a tap is refused and logged rather than sending an
            // invite.
            Tappable("inviteFriends", canvas, d.facebookSendInvites, false);
            Tappable("video", canvas, d.rewardedVideo);
            Tappable("infoButton", canvas, () => { d.showInfo(); i.setInteractive(); });
            Tappable("logout", canvas, d.logout);
            Tappable("exit", canvas, d.exit);
            // Both the label and its Animator start disabled, so Show lists nothing for this
            // object until they are turned on.
            Label("connecting", canvas, "connecting", false).gameObject.With<Animator>(a => a.enabled = false);
        }

        static void RoomChoice()
        {
            ChooseRoom c = null;
            GameObject canvas = Common(() => c.showSettings());
            // Room n gets stakes[n] as its roomCoins and as its label text; for example, room3
            // gets 10000.
            int[] stakes = { 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000, 1000000 };
            Sprite unchosen = Sprite("unchosen");
            c = Make("ChooseRoom", canvas).With<ChooseRoom>(p =>
            {
                p.unchosen = unchosen;
                p.chosen = Sprite("chosen");
                p.settings = GameObject.Find("settings").GetComponent<Canvas>();
            });
            c.allRooms = stakes.Select((stake, n) =>
            {
                GameObject room = null;
                // room is assigned after Tappable returns, and the closure reads it at click time,
                // so each button passes its own object to roomPressed. The rooms start
                // non-interactable, so taps on them are refused until interactable is set.
                room = Tappable("room" + n, canvas, () => c.roomPressed(room), false).gameObject;
                room.With<roomProps>(p => p.roomCoins = stake);
                // The check mark shares the same unchosen sprite instance given to ChooseRoom.
                Make("check", room).With<Image>(i => i.sprite = unchosen);
                Label("room", room, stake.ToString());
                Make("Lock", room).With<Image>(i => i.sprite = Sprite("lock"));
                return room;
            }).ToArray();
            // These toggles are named "2", "3" and "4". count is copied on each pass because a C#
            // for-loop variable is shared across iterations; without the copy, every closure would
            // see 5. Only "2" starts on. A tap sets isOn and then calls NumberofPlayers(count).
            for (int players = 2; players <= 4; players++)
            {
                int count = players;
                Make(count.ToString(), canvas).With<Toggle>(t => { t.isOn = count == 2; t.onValueChanged = () => c.NumberofPlayers(count); });
            }
            Label("Connected", canvas, "Connected", false);
            c.coinCount = Label("coinCount", canvas);
            Tappable("playButton", canvas, c.Play);
            Tappable("back", canvas, c.back);
        }

        // Scene 4: the board (a ring of 64 squares; each colour enters at its start square's next
        // and turns from the ring square before it into its home column and fort), the pieces,
        // shells, controls, player panels and the dialog.
        static void Match()
        {
            gameController g = null;
            settings s = null;
            GameObject canvas = Common(() => g.showSettings());
            s = GameObject.Find("settings").GetComponent<settings>();
            play p = canvas.With<play>(c =>
            {
                c.openShell = Sprite("openShell");
                c.closedShell = Sprite("closedShell");
                // One blank clip fills all four sound fields.
                c.clickSound = c.puckMoveSound = c.flipSound = c.timeRunningOutSound = new AudioClip();
            });
            canvas.With<AI>();
            // Every device's match canvas gets viewID 1. PhotonNetwork runs an RPC on the
            // PhotonView with the same viewID, so RPCs sent from one device reach the play and
            // gameController components on the others.
            canvas.With<PhotonView>(v => v.viewID = 1);
            g = canvas.With<gameController>(c =>
            {
                c.possibleAvatar = Enumerable.Range(0, 4).Select(n => Sprite("avatar" + n)).ToArray();
                c.settings = GameObject.Find("settings").GetComponent<Canvas>();
            });

            // Each square starts with an empty pucks list, which Show reads to print "pieces".
            squarProps Square(string name) => Make(name, canvas).With<squarProps>(q => q.pucks = new List<GameObject>());
            var ring = Enumerable.Range(0, 64).Select(n => Square("square" + n)).ToArray();
            for (int n = 0; n < 64; n++)
            {
                // The modulo closes the ring, so square63.next is square0.
                ring[n].next = ring[(n + 1) % 64].gameObject;
                // Every eighth square is safe: squares 0, 8, …, 56, which makes eight in all.
                ring[n].safeHouse = n % 8 == 0;
            }
            string[] colours = { "red", "blue", "yellow", "green" };
            for (int c = 0; c < 4; c++)
            {
                // For example, "red" becomes "Red", used in the fort, timer, avatar and name
                // objects.
                string colour = colours[c], Colour = char.ToUpper(colour[0]) + colour.Substring(1);
                // The lower-case colour must match a possiblePlayers member exactly, or Enum.Parse
                // throws.
                var player = (gamePlayUtilities.possiblePlayers)Enum.Parse(typeof(gamePlayUtilities.possiblePlayers), colour);
                GameObject home = Square("fort" + Colour).gameObject;
                // The column is built backwards from the fort so each square can point to the one
                // built just before it. The result is redHome0 → redHome1 → … → redHome8 →
                // fortRed, and home ends as the column's first square.
                for (int n = 8; n >= 0; n--)
                {
                    squarProps square = Square(colour + "Home" + n);
                    square.next = home;
                    home = square.gameObject;
                }
                // This is the ring square just before the colour's start square c*16, found with
                // +63 modulo 64. Red gets square63, blue square15, yellow square31 and green
                // square47.
                squarProps before = ring[(c * 16 + 63) % 64];
                before.special = player;
                before.nextSpecial = home;
                var pucks = Enumerable.Range(1, 4).Select(n =>
                {
                    GameObject puck = Make(colour + n, canvas);
                    puck.With<puckProps>(q => { q.puckColor = player; q.tillFort = 84; q.puckMoveAudio = q.puckdeath = q.puckSafeHouse = new AudioClip(); });
                    Make("arrow", puck).SetActive(false);
                    Make("crown", puck).With<Image>(i => { i.sprite = Sprite("crown"); i.enabled = false; });
                    return puck;
                }).ToArray();
                // All four pieces begin on the start square, whose next is the ring square c*16;
                // for example, blueStart leads to square16.
                squarProps start = Square(colour + "Start");
                start.next = ring[c * 16].gameObject;
                start.pucks.AddRange(pucks);
                // The fields are looked up by name, such as redPucks, redStart and redTimer. If
                // one is missing, GetField returns null and SetValue throws.
                typeof(gameController).GetField(colour + "Pucks").SetValue(g, pucks);
                typeof(gameController).GetField(colour + "Start").SetValue(g, start.gameObject);
                typeof(gameController).GetField(colour + "Timer").SetValue(g, Make("Timer" + Colour, canvas));
                GameObject avatar = Make("player" + Colour, canvas);
                avatar.With<Image>(i => i.sprite = Sprite("avatar0"));
                Make("highlight", avatar).SetActive(false);
                Label(Colour + "NameText", Make(Colour + "Name", canvas));
                Label("player" + Colour + "StarText", Make("player" + Colour + "Star", canvas));
            }

            // shell1 to shell6 start with the closed sprite set above and with their Animators
            // disabled.
            p.images = Enumerable.Range(1, 6).Select(n =>
            {
                GameObject shell = Make("shell" + n, canvas);
                shell.With<Image>(i => i.sprite = p.closedShell);
                shell.With<Animator>(a => a.enabled = false);
                return shell;
            }).ToArray();
            // Both move buttons start non-interactable, with their Outline off, so taps are
            // refused until they are enabled. selectedMove gets false for the normal move and true
            // for the special move.
            Button moveButton = Tappable("moveButton", canvas, () => p.selectedMove(false), false);
            moveButton.gameObject.With<Outline>(o => o.enabled = false);
            p.move = Label("move", moveButton.gameObject);
            Button specialButton = Tappable("specialButton", canvas, () => p.selectedMove(true), false);
            specialButton.gameObject.With<Outline>(o => o.enabled = false);
            p.specialMove = Label("specialMove", specialButton.gameObject);
            Label("flipText", Tappable("flip", canvas, p.flip_play).gameObject, "Flip");
            Tappable("switch", canvas, p.switchPuck, false);
            p.landingAim = Make("landingAim", canvas);
            p.landingAim.SetActive(false);
            Label("midTimer", canvas);
            Tappable("back", canvas, g.back);

            // The dialog panel's raycaster starts disabled, like the other panels built without
            // takesInput.
            GameObject dialog = Panel("dialog").gameObject;
            Dialog d = dialog.With<Dialog>();
            d.Yes = Tappable("Yes", dialog, d.accept).GetComponent<Image>();
            d.No = Tappable("No", dialog, d.reject).GetComponent<Image>();
            // OK runs showAds before accept.
            d.OK = Tappable("OK", dialog, () => { d.showAds(); d.accept(); }).GetComponent<Image>();
            d.quit = Label("quit", dialog, "Do you want to leave the game?", false);
            d.win = Label("win", dialog, "You won ", false);
            d.loose = Label("loose", dialog, "You lost\n", false);
            // All three Images start disabled, so Tap refuses Yes, No and OK until they are shown.
            foreach (Image i in new[] { d.Yes, d.No, d.OK })
                i.enabled = false;
        }
    }
}
