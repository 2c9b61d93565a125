/*
 * Steps the level's moving and spawning objects with fixed frame lengths and checks positions,
 * orientations and counts against times worked out from those lengths. Carts are found by the name
 * "Cart(Clone)" that Unity gives to instantiated copies.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    private static GameObject[] Carts()
    {
        return UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.name == "Cart(Clone)").ToArray();
    }

    [Fact]
    public void PlatformGoesToItsEndWaitsComesBackAndCarriesItsRiders()
    {
        LoadLevel();
        Transform platform = GameObject.Find("Platform").transform;
        Assert.Equal(new Vector3(2f, 0f, 5f), platform.position);
        Frames(4, 0.25f);
        Assert.Equal(new Vector3(4f, 0f, 5f), platform.position);
        Frames(2, 0.25f);
        Assert.Equal(4f, platform.position.x);
        Frames(2, 0.25f);
        Assert.Equal(new Vector3(3.5f, 0f, 5f), platform.position);

        GameObject.Find("Platform").SendMessage("OnTriggerEnter", Player.GetComponent<Collider>());
        Frames(1, 0.25f);
        // The platform travels back 0.5 per quarter-second frame, so it is at 3.0 after this frame
        // and 2.5 after the next. The rider's expected x of -0.5 is that one step.
        Assert.Equal(new Vector3(-0.5f, 1f, 0f), Player.transform.position);
        GameObject.Find("Platform").SendMessage("OnTriggerExit", Player.GetComponent<Collider>());
        Frames(1, 0.25f);
        // After OnTriggerExit the player is no longer carried, so its position stays put while the
        // platform moves on.
        Assert.Equal(new Vector3(-0.5f, 1f, 0f), Player.transform.position);
        Assert.Equal(new Vector3(2.5f, 0f, 5f), platform.position);

        MovePlatform back = new GameObject("Back").AddComponent<MovePlatform>();
        back.distanceToMoveX = -2;
        back.speed = 2f;
        back.timeToWait = 1f;
        // At speed 2 the 2-unit leg takes the first 1 s. The next 2 s hold the 1 s wait and the 1
        // s way back to 0.
        Frames(4, 0.25f);
        Assert.Equal(-2f, back.transform.position.x);
        Frames(8, 0.25f);
        Assert.Equal(0f, back.transform.position.x);
    }

    [Fact]
    public void CartSpawnerSpawnsOnlyWhileThePlayerIsInsideAndDestroysCartsPastMaxDistance()
    {
        LoadLevel();
        GameObject spawnerObject = GameObject.Find("CartSpawner");
        SpawnCharette spawner = spawnerObject.GetComponent<SpawnCharette>();
        Frames(3);
        Assert.Empty(Carts());

        spawnerObject.SendMessage("OnTriggerEnter", Player.GetComponent<Collider>());
        Frames(20);
        GameObject cart = Assert.Single(Carts());
        Assert.True(cart.transform.position.x > 10f);
        Assert.Equal(0f, cart.transform.eulerAngles.y);

        // With positivMove false, the next cart is expected to face 180 degrees and head the other
        // way, below x = 10.
        spawner.positivMove = false;
        Frames(20);
        Assert.Equal(2, Carts().Length);
        Assert.Equal(180f, Carts()[1].transform.eulerAngles.y);
        Assert.True(Carts()[1].transform.position.x < 10f);

        spawnerObject.SendMessage("OnTriggerExit", Player.GetComponent<Collider>());
        // After the player leaves, no new cart is expected, and lowering maxDistance to 0.5 lets
        // the 25 frames destroy both carts.
        spawner.maxDistance = 0.5f;
        Frames(25);
        Assert.Empty(Carts());
    }

    [Fact]
    public void AnimationPlaysOnlyAfterItsDelay()
    {
        LoadLevel();
        Animation animation = GameObject.Find("Windmill").GetComponent<Animation>();
        // LoadLevel already ran one 1 s frame, so the animation is expected off after 2 s of
        // frames and on after 3 s.
        Frames(1, 1f);
        Assert.False(animation.isPlaying);
        Frames(1, 1f);
        Assert.True(animation.isPlaying);
    }

    [Fact]
    public void MoveUiShakesByTenAndIsBackEveryTwoFrames()
    {
        LoadLevel();
        Transform shaker = GameObject.Find("Shaker").transform;
        Assert.Equal(new Vector3(10f, -10f, 0f), shaker.position);
        Frames(1);
        Assert.Equal(Vector3.zero, shaker.position);
    }

    [Fact]
    public void RandomSoundsComeFromTheirOwnListsAndAnEmptyListThrows()
    {
        LoadLevel();
        ObjectFactory factory = GameObject.Find("SingletonFactory").GetComponent<ObjectFactory>();
        Assert.Contains(factory.getRandomJumpSound(), factory.jumpAudioClip);
        Assert.Contains(factory.getRandomHitSound(), factory.playerHitAudioClip);
        Assert.Contains(factory.getRandomDieSound(), factory.playerDieAudioClip);
        factory.jumpAudioClip.Clear();
        // Once the list is emptied, the test expects the random pick to throw rather than return
        // null.
        Assert.Throws<ArgumentOutOfRangeException>(() => factory.getRandomJumpSound());
    }
}
