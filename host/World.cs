/*
 * The host's part of a round that the engine's physics would play: the contacts a typed line
 * delivers (landing on a platform, meeting an item, falling out of the camera, running into an
 * enemy, touching a checkpoint), the drag of a finger, and the round's world on the screen.
 * Nothing is simulated: a contact happens when the player's line says so.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Turns typed lines into the contacts, touches and status text a round's physics would
    /// produce, holding one pending contact in Engine.contacts and tracking the platform underfoot.
    /// </summary>
    static class World
    {
        /// <summary>The platform the player stands on.</summary>
        static GameObject standing;

        /// <summary>
        /// Returns null when no object carries the "PLAYER" tag, which callers test before use.
        /// </summary>
        static GameObject Player() => GameObject.FindGameObjectWithTag("PLAYER");
        /// <summary>
        /// Only components on the shown live objects themselves are collected, and objects without
        /// a T are dropped.
        /// </summary>
        static T[] All<T>() => Engine.live.Where(GameHost.Shown).Select(go => go.GetComponent<T>()).Where(c => c != null).ToArray();
        static Collider2D Box(GameObject go) => go.GetComponent<Collider2D>();
        /// <summary>
        /// Reads whichever static isDead flag belongs to the player component present.
        /// </summary>
        static bool Dead(GameObject player) => player.GetComponent<CPlayerT>() != null ? CPlayerT.isDead : CPlayer.isDead;

        /// <summary>
        /// A platform whose collider is disabled is left out, so it cannot be landed on or listed;
        /// an object with a platform tag but no collider would throw here.
        /// </summary>
        static GameObject[] Platforms() => Engine.live.Where(go => GameHost.Shown(go) && (go.tag == "GROUND" || go.tag == "SPECIAL_GROUND") && Box(go).enabled).ToArray();
        /// <summary>
        /// CGround wins when present; otherwise CGroundSpecial must exist, or this throws.
        /// </summary>
        static int Index(GameObject ground) => ground.GetComponent<CGround>()?.groundIdx ?? ground.GetComponent<CGroundSpecial>().groundIdx;
        /// <summary>
        /// Walks the platform's tree keeping shown objects with an enabled collider, preferring
        /// CItem over CItemT on each.
        /// </summary>
        static Component[] Items(GameObject ground) => Engine.Tree(ground.transform).Where(t => GameHost.Shown(t.gameObject) && Box(t.gameObject)?.enabled == true)
            .Select(t => (Component)t.GetComponent<CItem>() ?? t.GetComponent<CItemT>()).Where(item => item != null).ToArray();

        /// <summary>
        /// Matches by text, so "03" never finds platform 3 and a non-number finds nothing,
        /// returning null.
        /// </summary>
        static GameObject Platform(string arg) => Platforms().FirstOrDefault(ground => Index(ground).ToString() == arg);

        /// <summary>A new round starts with the player standing on its first platform.</summary>
        internal static void Begin()
        {
            // The landing is only scheduled; it happens in the next physics step, and First throws
            // if no platform 0 is present then.
            standing = null;
            Engine.contacts = () => Land(Platforms().First(ground => Index(ground) == 0));
        }

        static void Land(GameObject ground)
        {
            GameObject player = Player();
            // Leaving first sends the old platform's exit messages before the new enter messages.
            Leave(player);
            // Placing the player one unit up with zero velocity is exactly what Step treats as
            // resting, so a landed player stays on the platform.
            player.transform.position = ground.transform.position + new Vector3(0, 1, 0);
            player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            standing = ground;
            // The ground gets the trigger enter first, then the player and the ground each get a
            // collision enter naming the other's collider.
            Engine.Send(ground, "OnTriggerEnter2D", Box(player));
            Engine.Send(player, "OnCollisionEnter2D", new Collision2D(Box(ground)));
            Engine.Send(ground, "OnCollisionEnter2D", new Collision2D(Box(player)));
        }

        static void Leave(GameObject player)
        {
            GameObject ground = standing;
            // standing is cleared before the messages go out, and with no platform underfoot
            // nothing is sent.
            standing = null;
            if (!ground) return;
            Engine.Send(player, "OnCollisionExit2D", new Collision2D(Box(ground)));
            Engine.Send(ground, "OnCollisionExit2D", new Collision2D(Box(player)));
        }

        /// <summary>Touch down at the screen's centre, move by (dx, dy) pixels, release; a quick touch is released the frame after it began.</summary>
        internal static void Drag(float dx, float dy, bool quick = false)
        {
            var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            // For example Drag(0, 200) touches the centre, moves 200 pixels up and releases there;
            // a quick drag skips the move, so release comes the frame after the touch.
            foreach (var (phase, position) in new[] { (TouchPhase.Began, centre), (TouchPhase.Moved, centre + new Vector2(dx, dy)), (TouchPhase.Ended, centre + new Vector2(dx, dy)) })
            {
                if (quick && phase == TouchPhase.Moved) continue;
                Input.touches.Add(new Touch { phase = phase, position = position });
                // Each phase gets its own frame, followed by Step so a jump started by the touch
                // produces its platform exit.
                Engine.RunFrame();
                Step();
                // The aiming readout is printed only after the move frame, when the arrow and
                // trajectory points reflect the drag.
                if (phase != TouchPhase.Moved) continue;
                Image arrow = All<Image>().FirstOrDefault(i => i.name == "Arrow" && i.enabled);
                int points = Engine.live.Count(go => GameHost.Shown(go) && go.name.StartsWith("TrajectoryPoint") && go.GetComponent<Renderer>().enabled);
                if (arrow != null)
                    Console.WriteLine("(aiming: arrow " + Math.Round(arrow.fillAmount * 100) + "%, " + points + " trajectory points)");
            }
        }

        /// <summary>After a frame: a player that jumped or was moved off its platform leaves it in the next physics step.</summary>
        internal static void Step()
        {
            // A pending contact is never overwritten, so a scheduled landing from Begin or Contact
            // still happens.
            if (!standing || Engine.contacts != null) return;
            GameObject player = Player();
            if (!player) return;
            // Resting means within 0.1 of one unit above the platform and fully still; a player
            // with velocity (0, 5) is not resting, so its exit is scheduled.
            bool resting = (player.transform.position - standing.transform.position - new Vector3(0, 1, 0)).magnitude < 0.1f
                && player.GetComponent<Rigidbody2D>().velocity.magnitude == 0;
            if (!resting) Engine.contacts = () => Leave(player);
        }

        /// <summary>Delivers the contact that a typed line says happens, in the next physics step.</summary>
        internal static bool Contact(string kind, string arg)
        {
            GameObject player = Player();
            GameObject target = null;
            // Each failing case prints the reason and returns false, leaving any pending contact
            // untouched.
            if (!player)
            {
                Console.WriteLine("(there is no player in this scene)");
                return false;
            }
            if (kind == "land" || kind == "pick")
            {
                target = Platform(arg);
                // Landing needs the platform to exist; picking also needs at least one item on it.
                if (target == null || (kind == "pick" && Items(target).Length == 0))
                {
                    Console.WriteLine(target == null ? "(there is no platform " + arg + ")" : "(nothing to pick up on platform " + arg + ")");
                    return false;
                }
            }
            else if (kind == "fall")
                target = Engine.live.FirstOrDefault(go => GameHost.Shown(go) && go.tag == "MainCamera");
            else if (kind == "hit")
                target = Engine.live.Where(go => GameHost.Shown(go) && (go.GetComponent<CEnemy1>() != null || go.GetComponent<CEnemy2>() != null))
                    .OrderBy(go => Vector3.Distance(go.transform.position, player.transform.position)).FirstOrDefault();
            else
                target = Engine.live.FirstOrDefault(go => GameHost.Shown(go) && go.name == arg && Box(go) != null);
            if (target == null)
            {
                Console.WriteLine("(there is nothing to " + kind + " " + arg + ")");
                return false;
            }
            // Only one contact is pending at a time: a new one replaces whatever was scheduled.
            Engine.contacts = kind switch
            {
                "land" => () => Land(target),
                "pick" => () => Array.ForEach(Items(target), item => Engine.Send(item.gameObject, "OnTriggerEnter2D", Box(player))),
                "fall" => () =>
                {
                    Leave(player);
                    // The player is put 6 units below and 10 units further along z than the camera
                    // before the camera receives the collision.
                    player.transform.position = target.transform.position + new Vector3(0, -6, 10);
                    Engine.Send(target, "OnCollisionEnter2D", new Collision2D(Box(player)));
                },
                "hit" => () =>
                {
                    // The enemy hears of the collision first, then the player.
                    Engine.Send(target, "OnCollisionEnter2D", new Collision2D(Box(player)));
                    Engine.Send(player, "OnCollisionEnter2D", new Collision2D(Box(target)));
                },
                _ => () => Engine.Send(target, "OnTriggerEnter2D", Box(player)),
            };
            return true;
        }

        /// <summary>The round's world: the player, the platforms and enemies from left to right, and the scenery.</summary>
        internal static void Print(StringBuilder text)
        {
            GameObject player = Player();
            if (!player) return;
            Vector2 velocity = player.GetComponent<Rigidbody2D>().velocity;
            // The player reads "down" when dead, otherwise the platform index underfoot or "in the
            // air"; the velocity is shown only while non-zero.
            text.Append("player: " + (Dead(player) ? "down" : standing ? "on platform " + Index(standing) : "in the air")
                + ", colour " + CPlayer.currSpriteIdx + ", at " + player.transform.position + (velocity.magnitude > 0 ? ", flying " + velocity : "") + "\n");
            string Token(GameObject go)
            {
                if (go.GetComponent<CEnemy1>() is CEnemy1 e1) return "enemy" + (e1.isMoving ? "~" : "");
                if (go.GetComponent<CEnemy2>() is CEnemy2 e2) return "enemy2" + (e2.isMoving ? "~" : "");
                CGroundSpecial special = go.GetComponent<CGroundSpecial>();
                // For example, special platform 3 of type 2, moving, with one gold item reads
                // "3c2~+gold"; itemType 0, 1 and 2 index "letter", "keyboard" and "gold".
                string token = Index(go) + (special != null ? "c" + special.type : "") + ((go.GetComponent<CGround>()?.isMoving ?? special.isMoving) ? "~" : "");
                foreach (Component item in Items(go))
                    token += "+" + new[] { "letter", "keyboard", "gold" }[(item as CItem)?.itemType ?? ((CItemT)item).itemType];
                return token;
            }
            // Platforms and enemies are merged into one row ordered by x, left to right.
            var row = Platforms().Concat(Engine.live.Where(go => GameHost.Shown(go) && go.tag == "ENEMY")).OrderBy(go => go.transform.position.x);
            text.Append("platforms: " + string.Join(" ", row.Select(Token)) + "\n");
            foreach (CFloatingEnemy enemy in All<CFloatingEnemy>())
                text.Append("floating enemy: " + enemy._enemy.state + " at " + enemy.transform.position + (enemy._audioSource.isPlaying ? ", its sound playing" : "") + "\n");
            CPet pet = All<CPet>().FirstOrDefault();
            if (pet != null) text.Append("pet: at " + pet.transform.position + "\n");
            // Scenery is printed only when a follow-position component is shown; the tile range
            // and the [0] lookups then need at least one tile and both backgrounds, or they throw.
            if (All<CPlayerFollowPos>().Length == 0) return;
            GameObject[] tile = Engine.live.Where(go => GameHost.Shown(go) && go.name == "BackgroundTile(Clone)").ToArray();
            CStartGround start = All<CStartGround>().FirstOrDefault();
            // The start ground reads "gone" when absent and "falling away" once its collider is
            // disabled.
            text.Append("scenery: " + tile.Length + " background tiles from x " + tile.Min(t => t.transform.position.x) + " to " + tile.Max(t => t.transform.position.x)
                + "; parallax " + All<CBackground1>()[0]._anim.speed.ToString("0.000") + " / " + All<CBackground2>()[0]._anim.speed.ToString("0.000")
                + "; clouds at x " + string.Join(" ", All<CCloud>().Select(c => c.transform.position.x.ToString("0.00")))
                + "; " + All<CEffect>().Length + " jump effects; start ground " + (start == null ? "gone" : Box(start.gameObject).enabled ? "there" : "falling away") + "\n");
        }
    }
}
