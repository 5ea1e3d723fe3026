/*
 * Plays the EnterTheBox, CamDrag and PickUp scenes through Play. Each test aims the mouse at named
 * objects with Play.Aim and sends button presses, keys, moves and frames. It then checks which
 * objects were destroyed or spawned, the rigidbody flags and velocities, colours, texts, layers
 * and the trophy flags kept in PlayerPrefs. Play.SignedIn logs in from the menu before loading the
 * scene, and the tests that expect a trophy start that way. Expected velocities are written as a
 * force or gravity times Engine.step.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The sandbox, and the scenes of CamDragAndDrop and PickObjectUp.
public class SandboxTests
{
    static Rigidbody Body(string name) => Play.Obj(name).GetComponent<Rigidbody>();

    // Grabs Block, moves the mouse, and sees that it followed the cursor at its depth.
    static Transform DragBlock(string scene)
    {
        Play.Load(scene);
        Play.Aim("Block");
        Play.Run("press 0");
        // Aim left the cursor on Block, and after the press the cursor moves to (450, 330) for one
        // frame. Block's screen point must then be (450, 330) with a depth of 5, within 0.01.
        Engine.Mouse(450, 330);
        Play.Run("frames 1");
        var block = Play.Obj("Block").transform;
        Assert.True((Camera.main.WorldToScreenPoint(block.position) - new Vector3(450, 330, 5)).magnitude < 0.01f);
        return block;
    }

    [Fact]
    public void Detonate_destroys_explosives_in_reach_with_their_particles()
    {
        Play.SignedIn("EnterTheBox");
        Play.Aim("Block");
        // Button 1 is pressed and released on Block, then on BigBomb. Both must be gone after a
        // frame, leaving one explosion clone of each size, a count of 2 and trophy 61388 set.
        Play.Run("press 1", "release 1");
        Play.Aim("BigBomb");
        Play.Run("press 1", "release 1", "frames 1");
        Assert.Null(Play.Obj("Block"));
        Assert.Null(Play.Obj("BigBomb"));
        Assert.Equal(1, Play.Count("Explosion(Clone)"));
        Assert.Equal(1, Play.Count("BigExplosion(Clone)"));
        Assert.Equal("Bombs Exploded: 2", Play.Text("exploded"));
        Assert.True(Play.Trophy(61388));
    }

    [Fact]
    public void Detonate_leaves_other_tags_and_far_objects_and_asks_no_trophy_when_signed_out()
    {
        Play.Load("EnterTheBox");
        // Crate and FarBlock are aimed at and clicked like Block, yet they must survive. This run
        // is not signed in, so trophy 61388 stays unset even though Block is destroyed.
        foreach (var name in new[] { "Crate", "FarBlock", "Block" })
        {
            Play.Aim(name);
            Play.Run("press 1", "release 1");
        }
        Assert.NotNull(Play.Obj("Crate"));
        Assert.NotNull(Play.Obj("FarBlock"));
        Assert.Null(Play.Obj("Block"));
        Assert.False(Play.Trophy(61388));
    }

    [Fact]
    public void Drag_follows_the_cursor_and_drops_from_rest()
    {
        var block = DragBlock("EnterTheBox");
        // While dragged, Block takes the camera's rotation and has gravity off.
        Assert.Equal(Camera.main.transform.rotation, block.rotation);
        Assert.False(Body("Block").useGravity);
        // The velocity set just before release must be discarded, so after the release the body
        // holds only one step of gravity, (0, -9.81 × step, 0).
        Body("Block").velocity = new Vector3(3, 0, 3);
        Play.Run("release 0");
        Assert.True(Body("Block").useGravity);
        Assert.Equal(new Vector3(0, -9.81f * Engine.step, 0), Body("Block").velocity);
        // A press at (400, 600) aims at the sky, and the drag must then log no
        // NullReferenceException.
        Play.Run("mouse 400 600", "press 0", "frames 1", "release 0"); // the sky
        Assert.DoesNotContain("NullReferenceException", Play.Out.ToString());
    }

    [Fact]
    public void Launcher_pushes_the_dragged_object_along_the_camera()
    {
        Play.Load("EnterTheBox");
        // Alpha2 swaps the hands for the launcher model.
        Play.Run("key Alpha2");
        Assert.False(Play.Obj("Hands").activeSelf);
        Assert.True(Play.Obj("LauncherModel").activeSelf);
        Play.Aim("FarBlock");
        Play.Run("press 0", "frames 1", "release 0");
        Assert.DoesNotContain("NullReferenceException", Play.Out.ToString());
        Play.Aim("Block");
        Play.Run("press 0", "release 0");
        // Block must gain 1000 × step along z and nothing along x. That 1000 is the LauncherForce
        // that Play.Load sets.
        Assert.Equal(1000 * Engine.step, Body("Block").velocity.z, 3);
        Assert.Equal(0, Body("Block").velocity.x, 3);
        Play.Run("key Alpha1");
        Assert.True(Play.Obj("Hands").activeSelf);
    }

    [Fact]
    public void Buttons_spawn_their_spawners_objects()
    {
        Play.SignedIn("EnterTheBox");
        // Each button is aimed at and E is pressed. The network block comes through the Network
        // stub, which instantiates it locally, so it can be found by name like the others.
        foreach (var button in new[] { "BlockButton", "BallButton", "NetworkButton" })
        {
            Play.Aim(button);
            Play.Run("key E");
        }
        Play.Run("frames 1");
        Assert.Equal(Play.Obj("BlockSpawner").transform.position, Play.Obj("SpawnedBlock(Clone)").transform.position);
        Assert.NotNull(Play.Obj("BouncyBall(Clone)"));
        Assert.Equal(Play.Obj("NetworkSpawner").transform.position, Play.Obj("NetworkBlock(Clone)").transform.position);
        // Three spawns give the count of 3 and trophy 61391.
        Assert.Equal("Blocks/Bombs Spawned: 3", Play.Text("spawned"));
        Assert.True(Play.Trophy(61391));
    }

    [Theory]
    [InlineData(3)]
    [InlineData(0)]
    public void Prespawn_makes_one_object_per_spawn_time(int preSpawn)
    {
        Play.Load("EnterTheBox");
        Play.Obj("BombSpawner").GetComponent<AutoSpawn>().PreSpawn = preSpawn;
        Play.Run("frames 26");
        // After 26 frames, Math.Min(1, preSpawn) bombs exist: 1 for a PreSpawn of 3 and 0 for 0.
        // After 116 frames in all, the count equals PreSpawn, and the text shows it, for example
        // (3 Pre-Spawned).
        Assert.Equal(System.Math.Min(1, preSpawn), Play.Count("SpawnedBomb(Clone)"));
        Play.Run("frames 90");
        Assert.Equal(preSpawn, Play.Count("SpawnedBomb(Clone)"));
        Assert.Equal("(" + preSpawn + " Pre-Spawned)", Play.Text("prespawned"));
    }

    [Fact]
    public void Counters_give_the_milestone_trophies()
    {
        Play.SignedIn("EnterTheBox");
        Play.Run("frames 1");
        // The counters are set one short of 300 and 100, so one spawned block and one detonation
        // cross both marks and must set trophies 61392 and 61393.
        var counters = Play.Obj("Manager").GetComponent<Spawned_Exploded>();
        (counters.spawned, counters.exploded) = (299, 99);
        Play.Aim("BlockButton");
        Play.Run("key E");
        Play.Aim("Block");
        Play.Run("press 1", "release 1", "frames 1");
        Assert.Equal("Blocks/Bombs Spawned: 300", Play.Text("spawned"));
        Assert.Equal("Bombs Exploded: 100", Play.Text("exploded"));
        Assert.True(Play.Trophy(61392));
        Assert.True(Play.Trophy(61393));
    }

    [Theory]
    [InlineData("frames 1")]
    [InlineData("move Block -10 1 12")] // an explosive block, with no Bomb, by the last bomb
    public void Chain_reaction_ends_with_both_bombs_gone(string before)
    {
        Play.Load("EnterTheBox");
        // With or without the extra block moved beside the last bomb, setting BombB's explode flag
        // must remove ChainA and ChainB within five frames and leave exactly two big explosions.
        Play.Run("frames 1", before, "frames 1");
        Play.Obj("BombB").GetComponent<Bomb>().explode = true;
        Play.Run("frames 5");
        Assert.Null(Play.Obj("ChainA"));
        Assert.Null(Play.Obj("ChainB"));
        Assert.Equal(2, Play.Count("BigExplosion(Clone)"));
    }

    [Fact]
    public void Challenge_counts_only_dragable_blocks_in_and_out()
    {
        Play.SignedIn("EnterTheBox");
        Play.Aim("BlockButton");
        Play.Run("key E", "key E", "key E", "key E");
        // Four presses of E spawn four blocks, and with Block that makes five transforms. The
        // first three are moved into the zone, so indicators 1 to 3 turn yellow and 4 and 5 stay
        // white.
        var blocks = Engine.Objects.Where(g => g.name == "SpawnedBlock(Clone)").Append(Play.Obj("Block")).Select(g => g.transform).ToList();
        var zone = Play.Obj("ChallengeZone").transform.position;
        blocks.Take(3).ToList().ForEach(b => b.position = zone);
        Play.Run("frames 2");
        Assert.Equal(new[] { Color.yellow, Color.yellow, Color.yellow, Color.white, Color.white }, Enumerable.Range(1, 5).Select(i => Play.Colour("Indicator" + i)));
        // Block 0 leaves for (-8, 1, -3) and Crate is moved to (-8, 1, 3). Indicator3 turning
        // white shows the count fell to two, and Crate does not raise it again.
        blocks[0].position = new Vector3(-8, 1, -3);
        Play.Run("move Crate -8 1 3", "frames 2");
        Assert.Equal(Color.white, Play.Colour("Indicator3"));
        // Blocks 0, 3 and 4 join the two still inside, five in all. That must spawn the reward,
        // reset blocksPlaced to 0 and set trophy 61389.
        new[] { 0, 3, 4 }.ToList().ForEach(i => blocks[i].position = zone);
        Play.Run("frames 2");
        Assert.NotNull(Play.Obj("Reward(Clone)"));
        Assert.Equal(0, Play.Obj("Manager").GetComponent<ChallengeManager>().blocksPlaced);
        Assert.True(Play.Trophy(61389));
    }

    [Fact]
    public void Death_zone_destroys_objects_and_puts_the_player_back_once_rewarded()
    {
        Play.SignedIn("EnterTheBox");
        // Block and the player are both dropped to y -20. Block must be destroyed with an
        // explosion and counted, the player is put back at PlayerStart, and trophy 61390 is set.
        Play.Run("move Block 0 -20 0", "move FPSController 0 -20 0", "frames 2");
        Assert.Null(Play.Obj("Block"));
        Assert.NotNull(Play.Obj("Explosion(Clone)"));
        Assert.Equal("Bombs Exploded: 1", Play.Text("exploded"));
        Assert.Equal(Play.Obj("PlayerStart").transform.position, Play.Obj("FPSController").transform.position);
        Assert.True(Play.Trophy(61390));
        Play.Run("move FPSController 0 -20 0", "frames 1");
        // A second fall must not log Success! again, so the reward is given once.
        Assert.Single(Regex.Matches(Play.Out.ToString(), "Success!"));
    }

    [Fact]
    public void Teleporter_moves_a_player_who_stays_a_second()
    {
        Play.SignedIn("EnterTheBox");
        // After 45 frames at (0, 1, -4), the player has not moved. Ten frames later, 55 in all, it
        // stands at SpawnPoint, the teleport sound has played and trophy 61394 is set.
        Play.Run("move FPSController 0 1 -4", "frames 45");
        Assert.Equal(new Vector3(0, 1, -4), Play.Obj("FPSController").transform.position);
        Play.Run("frames 10");
        Assert.Equal(Play.Obj("SpawnPoint").transform.position, Play.Obj("FPSController").transform.position);
        Assert.Contains("Sound played: teleport", Play.Out.ToString());
        Assert.True(Play.Trophy(61394));
    }

    [Fact]
    public void Teleporter_aborts_when_the_player_leaves()
    {
        Play.Load("EnterTheBox");
        // The player leaves after 30 frames and 60 more run, so it must stay at (0, 1, 0), and
        // Teleport Aborted must be logged.
        Play.Run("move FPSController 0 1 -4", "frames 30", "move FPSController 0 1 0", "frames 60");
        Assert.Equal(new Vector3(0, 1, 0), Play.Obj("FPSController").transform.position);
        Assert.Contains("Teleport Aborted", Play.Out.ToString());
    }

    [Fact]
    public void Force_plate_pushes_along_up()
    {
        Play.Load("EnterTheBox");
        // Block is moved to (6, 0.5, 3), and one frame later it must have an upward velocity of
        // 500 × step, to three decimals.
        Play.Run("move Block 6 0.5 3", "frames 1");
        Assert.Equal(500 * Engine.step, Body("Block").velocity.y, 3);
    }

    [Fact]
    public void Escape_frees_and_locks_the_cursor()
    {
        Play.Load("EnterTheBox");
        Play.Run("frames 1");
        // After one frame the cursor is locked and hidden, and each Escape flips both.
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
        Play.Run("key Escape");
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        Play.Run("key Escape");
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
    }

    [Fact]
    public void Hover_highlights_walls_and_buttons()
    {
        Play.Load("EnterTheBox");
        Play.Aim("HoverWall");
        Play.Run("frames 1");
        // Hovering the wall swaps its texture to wall-hover. Aiming at the button restores wall
        // and turns the button green, and aiming at Block returns the button to white.
        Assert.Equal("wall-hover", Play.Obj("HoverWall").GetComponent<Renderer>().material.mainTexture.name);
        Play.Aim("BlockButton");
        Play.Run("frames 1");
        Assert.Equal("wall", Play.Obj("HoverWall").GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal(Color.green, Play.Colour("BlockButton"));
        Play.Aim("Block");
        Play.Run("frames 1");
        Assert.Equal(Color.white, Play.Colour("BlockButton"));
    }

    [Fact]
    public void Restart_builds_the_scene_again()
    {
        Play.Load("EnterTheBox");
        // With no Aim, button 1 clicks at the cursor's starting point, which must be on Block.
        Play.Run("press 1", "release 1");
        Assert.Null(Play.Obj("Block"));
        Play.Run("send Restarter RestartScene", "frames 1");
        // RestartScene and one frame rebuild the scene, with Block back at (0, 1.6, 5) and the
        // load message logged twice.
        Assert.Equal(new Vector3(0, 1.6f, 5), Play.Obj("Block").transform.position);
        Assert.Equal(2, Regex.Matches(Play.Out.ToString(), "Scene loaded: EnterTheBox").Count);
    }

    [Fact]
    public void Helpers_destroy_after_time_fix_scale_and_draw_the_ray()
    {
        Play.Load("EnterTheBox");
        Play.Run("press 1", "release 1", "frames 95");
        // The explosion still exists after 95 frames and is gone by 105.
        Assert.NotNull(Play.Obj("Explosion(Clone)"));
        Play.Run("frames 10");
        Assert.Null(Play.Obj("Explosion(Clone)"));
        var hands = Play.Obj("Hands").transform;
        Assert.Equal((new Vector3(0.2f, 0.2f, 0.4f), Quaternion.identity), (hands.localScale, hands.localRotation));
        Play.Run("send FirstPersonCharacter OnDrawGizmosSelected");
        // The gizmo line fixes the red colour and a ray from (0, 1.6, 0) of length 10 along z, the
        // RayLength that Play.Load sets, printed in the stubs' F2 and RGBA formats.
        Assert.Contains("Gizmo ray RGBA(1, 0, 0, 1) from (0.00, 1.60, 0.00) along (0.00, 0.00, 10.00)", Play.Out.ToString());
    }

    [Fact]
    public void Camera_drag_follows_the_cursor_turned_as_the_player()
    {
        var block = DragBlock("CamDrag");
        // In CamDrag the dragged block turns with Player and has gravity off, its rotation frozen
        // and a zero velocity; the release restores gravity and unfreezes it.
        Assert.Equal(Play.Obj("Player").transform.rotation, block.rotation);
        Assert.Equal((false, true, new Vector3()), (Body("Block").useGravity, Body("Block").freezeRotation, Body("Block").velocity));
        Play.Run("release 0");
        Assert.Equal((true, false), (Body("Block").useGravity, Body("Block").freezeRotation));
    }

    [Fact]
    public void Click_destroys_all_four_sizes()
    {
        Play.Load("CamDrag");
        foreach (var name in new[] { "Block", "BigBomb", "Nuke", "MegaNuke" })
        {
            Play.Aim(name);
            // Each of the four is aimed at and clicked with button 1 and must vanish at once. One
            // frame later, each has left one explosion clone of its own kind, and the counter
            // reads 4.
            Play.Run("press 1", "release 1");
            Assert.Null(Play.Obj(name));
        }
        Play.Run("frames 1");
        Assert.All(new[] { "Explosion", "BigExplosion", "NukeExplosion", "MegaNukeExplosion" }, n => Assert.Equal(1, Play.Count(n + "(Clone)")));
        Assert.Equal("Bombs Exploded: 4", Play.Text("exploded"));
    }

    [Theory]
    [InlineData("Crate")]
    [InlineData("Lid")] // a part of the crate
    public void Pick_up_holds_the_object_over_the_surface_behind(string part)
    {
        Play.Load("PickUp");
        var crate = Play.Obj("Crate");
        Play.Aim(part);
        Play.Run("press 0");
        // Pressing on Crate or on its part Lid moves Crate to layer 2, which the Physics.Raycast
        // stub skips, so rays pass it to what lies behind.
        Assert.Equal(2, crate.layer);
        Engine.Mouse(450, 300);
        Play.Run("frames 1");
        // After the cursor moves to (450, 300) for a frame, Crate's x must match the world point
        // 9.5 deep under that cursor, while its z is 5.
        var onWall = Camera.main.ScreenToWorldPoint(new Vector3(450, 300, 9.5f));
        Assert.Equal(onWall.x, crate.transform.position.x, 3);
        Assert.Equal(5, crate.transform.position.z, 3);
        Play.Run("release 0");
        // The release must put both Crate and the aimed part back on layer 0.
        Assert.Equal((0, 0), (crate.layer, Play.Obj(part).layer));
    }

    [Fact]
    public void Pick_up_undoes_a_grab_with_nothing_behind_and_toggles_one_parent_up()
    {
        Play.Load("PickUp");
        Play.Aim("Lone");
        Play.Run("press 0");
        // Pressing on Lone must leave it on layer 0.
        Assert.Equal(0, Play.Obj("Lone").layer);
        Play.Run("release 0");
        Play.Obj("Camera").GetComponent<PickObjectUp>().useToggleDrag = true;
        // With useToggleDrag set, a press and release on Lid must move its parent Crate to layer
        // 2, and the next press returns it to 0.
        Play.Aim("Lid");
        Play.Run("press 0", "release 0");
        Assert.Equal(2, Play.Obj("Crate").layer);
        Play.Run("press 0");
        Assert.Equal(0, Play.Obj("Crate").layer);
    }
}
