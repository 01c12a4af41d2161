/*
 * xUnit tests that drive the level through level.frame, using the host's input words, and check
 * the scripts' public state after chosen sequences of frames. xUnit makes a new instance for each
 * test, so the constructor rebuilds the level for every test. The cached player and rb belong to
 * that build and go stale once a restart rebuilds the level.
 */
using UnityEngine;
using UnityEngine.UI;

// The stand-in's level, keys and time scale are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class jobs
{
    readonly movement player;
    readonly Rigidbody2D rb;

    // Each test starts on a freshly built level, after one frame with no key held.
    public jobs()
    {
        level.build();
        // After this empty frame no key is held, so any key on the first played line counts as
        // newly pressed for GetKeyDown.
        level.frame("");
        player = find<movement>("Square");
        rb = find<Rigidbody2D>("Square");
    }

    /// <summary>
    /// Returns the first component of that type on the first object with the name; throws if no
    /// object has that name.
    /// </summary>
    static T find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static void play(params string[] frames)
    {
        foreach (var line in frames)
            level.frame(line);
    }

    [Fact]
    public void running()
    {
        play("d");
        Assert.Equal(6f, rb.velocity.x);
        play("a");
        Assert.Equal(-6f, rb.velocity.x);
        // With both a and d held, the speed is d's 6; with no key held, it is 0.
        play("a d");
        Assert.Equal(6f, rb.velocity.x);
        play("");
        Assert.Equal(0f, rb.velocity.x);
    }

    [Fact]
    public void jumping()
    {
        // A floor contact that was added and then removed before space gives no jump; a floor
        // contact that is still held gives 6 upward.
        play("+whiteCheck:floor", "-whiteCheck:floor", "space");
        Assert.Equal(0f, rb.velocity.y);
        play("+whiteCheck:floor", "space");
        Assert.Equal(6f, rb.velocity.y);
        // With blackCheck on black, space on the twelfth frame after the s press gives -6.
        play(new[] { "+whiteCheck:white", "s" }.Concat(Enumerable.Repeat("", 11)).Append("+blackCheck:black space").ToArray());
        Assert.Equal(-6f, rb.velocity.y);
    }

    [Fact]
    public void ground_sensing()
    {
        var sensor = find<check>("whiteCheck");
        play("+whiteCheck:white");
        Assert.True(player.canJump && sensor.isTouchingColour);
        play("-whiteCheck:white");
        Assert.False(player.canJump || sensor.isTouchingColour);
        play("+whiteCheck:floor");
        Assert.True(player.canJump);
        play("-whiteCheck:floor");
        Assert.False(player.canJump);
        // Entering and then leaving grey leaves canJump true, unlike floor and white.
        play("+whiteCheck:grey", "-whiteCheck:grey");
        Assert.True(player.canJump);
    }

    [Fact]
    public void colour_flip()
    {
        play("s");
        Assert.True(player.isWhite);
        play("+blackCheck:white", "s");
        Assert.True(player.isWhite);
        // After this line, velocity is zero and both tile colliders are off; ten more frames leave
        // black tiles on and gravity at -1.
        play("space", "-blackCheck:white +whiteCheck:white d s");
        Assert.False(player.isWhite);
        Assert.Equal(new Vector3(0f, 0f), rb.velocity);
        Assert.False(player.whiteTiles.enabled || player.blackTiles.enabled);
        play(Enumerable.Repeat("", 10).ToArray());
        Assert.True(player.blackTiles.enabled && !player.whiteTiles.enabled);
        Assert.Equal(-1f, rb.gravityScale);
    }

    [Fact]
    public void pause()
    {
        play("escape");
        // time is read after the escape frame and must not move during the paused frame, because
        // deltaTime is 0 at timeScale 0.
        var time = player.time;
        play("");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(player.PauseMenu.activeSelf);
        Assert.Equal(time, player.time);
        play("escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(player.PauseMenu.activeSelf);
    }

    [Fact]
    public void fruit()
    {
        // The bare word makes a Square contact; after one further frame the count and text read 1
        // and the fruit is gone.
        play("+pnapple1", "");
        Assert.Equal(1, player.pnapples);
        Assert.Equal("1", player.text.text);
        Assert.Null(GameObject.Find("pnapple1"));
    }

    [Fact]
    public void fruit_door()
    {
        var door = find<DOOR>("fruitDoor");
        var prompt = GameObject.Find("pnappleUI");
        // With one fruit, the door shows its prompt with 2 in needText and stays shut; with both
        // fruits it opens and shows no prompt.
        play("+pnapple1 +fruitDoor");
        Assert.True(prompt.activeSelf);
        Assert.Equal("2", find<Text>("needText").text);
        Assert.False(door.doorOpened || door.canEnter);
        play("-fruitDoor");
        Assert.False(prompt.activeSelf);
        play("+pnapple2", "+fruitDoor");
        Assert.True(door.doorOpened && door.canEnter);
        Assert.False(prompt.activeSelf);
    }

    [Fact]
    public void key()
    {
        play("+key1");
        Assert.Equal(player.transform.position, GameObject.Find("key1").transform.position);
        // A second key replaces the first, which is dropped, and can be picked up again.
        var key2 = level.add<key>("key2");
        (key2.square, key2.movement, key2.door, key2.keyCode) = (player.gameObject, player, GameObject.Find("fruitDoor"), 2);
        play("+key2");
        Assert.False(find<key>("key1").willfollow);
        // key1 is dropped and picked up again, and touching keyDoor then removes key1 from the
        // level.
        play("-key1", "+key1", "+keyDoor");
        Assert.Null(GameObject.Find("key1"));
    }

    [Fact]
    public void key_door_and_travel()
    {
        var door = find<DOOR>("keyDoor");
        play("+keyDoor", "-keyDoor");
        // A key with the wrong code leaves the door shut; setting code 1 on the key already held
        // opens it.
        find<key>("key1").keyCode = 2;
        play("+key1", "+keyDoor", "-keyDoor");
        Assert.False(door.doorOpened);
        find<key>("key1").keyCode = 1;
        play("+keyDoor");
        Assert.True(door.doorOpened && door.doorUI.activeSelf);
        play("e");
        // Pressing e at the open keyDoor moves the player to (20, 0), the position of fruitDoor.
        Assert.Equal(new Vector3(20f, 0f), player.transform.position);
        Assert.False(door.canEnter);
        play("-keyDoor");
        Assert.False(door.doorUI.activeSelf);
    }

    [Fact]
    public void door_animation()
    {
        var anim = find<Animator>("keyDoor");
        play("+key1");
        Assert.False(anim.bools.ContainsKey("isOpen"));
        play("+keyDoor");
        Assert.True(anim.bools["isOpen"]);
    }

    [Fact]
    public void switches()
    {
        var circle = find<SpriteRenderer>("circle");
        play("+switch e");
        Assert.False(GameObject.Find("reciever").activeSelf || GameObject.Find("blocks").activeSelf);
        Assert.True(circle.color == Color.red);
        play("", "e");
        Assert.True(GameObject.Find("reciever").activeSelf && GameObject.Find("blocks").activeSelf);
        Assert.True(circle.color == Color.green);
        // Out of contact, pressing e leaves the circle green.
        play("-switch", "e");
        Assert.True(circle.color == Color.green);
    }

    [Fact]
    public void big_switch_and_credits()
    {
        play("+bigSwitch e");
        Assert.True(GameObject.Find("Credits").activeSelf);
        // spin is read two frames after the credits appear, and it must still grow over the next
        // frame.
        play("", "");
        var spin = rb.angularVelocity;
        play("");
        Assert.True(player.creditsCam.GetComponent<Camera>().enabled);
        Assert.False(rb.freezeRotation);
        Assert.True(rb.angularVelocity > spin && spin > 0f);
    }

    [Fact]
    public void trophy()
    {
        play("+trophy");
        Assert.True(player.HasTrophy);
        Assert.Null(GameObject.Find("trophy"));
    }

    [Fact]
    public void room_camera()
    {
        var camera = find<Camera>("roomCam");
        play("+roomCam");
        Assert.True(camera.enabled);
        play("-roomCam");
        Assert.False(camera.enabled);
    }

    [Fact]
    public void riser()
    {
        var body = find<Rigidbody2D>("riser");
        // Whatever its previous velocity, the riser moves straight up at 1 after one frame.
        body.velocity = new Vector3(3f, -2f);
        play("");
        Assert.Equal(new Vector3(0f, 1f), body.velocity);
    }

    [Fact]
    public void pause_menu_buttons()
    {
        // !restart reaches the menu only because the escape frame showed it; the rebuild creates
        // new objects, so the player is looked up again.
        play("+pnapple1", "escape", "!restart");
        var restarted = find<movement>("Square");
        Assert.Equal(0, restarted.pnapples);
        Assert.False(restarted.PauseMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        // quitRequested is static and build does not reset it, so it is cleared before this check.
        Application.quitRequested = false;
        play("escape", "!exit");
        Assert.True(Application.quitRequested);
    }
}
