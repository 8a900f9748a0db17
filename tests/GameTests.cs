/*
 * Runs the game through Program's command strings and Status line under xUnit. Some tests also
 * call Hero, Enemy and Hummer directly to damage or move them. Most tests start with Arena, which
 * resets to the menu through Setup and clicks into the fight, then plays frames and matches parts
 * of the status. Program and the engine keep static state, so the tests must run one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private static string Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Play(command);
        }

        return Program.Status();
    }

    /// <summary>
    /// The click comes before the given commands, so those commands run inside the arena.
    /// </summary>
    private static string Arena(params string[] commands)
    {
        Program.Setup();
        return Play(commands.Prepend("click").ToArray());
    }

    /// <summary>
    /// Counts objects still in Engine.objects that carry T, active or not. A destroyed object drops
    /// out only once its removal routine has run.
    /// </summary>
    private static int Count<T>() where T : Component => Engine.objects.Count(o => o.GetComponent<T>() != null);

    /// <summary>
    /// A plain box with no Rigidbody2D. The engine reports contacts only when one side has a
    /// Rigidbody2D, and the layer decides whether Bullet's whatIsSolid mask sees the box.
    /// </summary>
    private static GameObject Body(float x, float y, int layer)
    {
        var body = new GameObject("body") { layer = layer };
        body.transform.position = new Vector2(x, y);
        body.AddComponent<BoxCollider2D>();
        return body;
    }

    [Fact]
    public void MenuButtonLoadsArena()
    {
        Program.Setup();
        Assert.Equal("scene=0", Program.Status());
        Assert.StartsWith("scene=1 hero=0.00,0.00", Play("click"));
        // A product of non-negative counts is 1 only when every count is exactly 1.
        Assert.Equal(1, Count<Hero>() * Count<Enemy>() * Count<Hummer>() * Count<DamageReg>());
    }

    [Fact]
    public void HeroWalksAtSpeedThreeFacingTheAxis()
    {
        // Each moving step is 3 × 0.02 = 0.06, and 1.74 is 29 such steps. The diagonal run gives
        // 1.74 / √2 ≈ 1.23 on each axis, so the diagonal step is as long as the straight one.
        Assert.Contains("hero=1.74,0.00 flipX=False", Arena("1 0 0 30"));
        Assert.Contains("hero=-1.23,1.23 flipX=True", Arena("-1 1 0 30"));
    }

    [Fact]
    public void GunFiresOncePerStartTimeBtwShots()
    {
        Arena("0 0 0 13");
        Assert.Equal(0, Count<Bullet>());
        Play("0 0 1 10");
        Assert.Equal(1, Count<Bullet>());
        Play("0 0 1 3");
        Assert.Equal(2, Count<Bullet>());
    }

    [Fact]
    public void BulletFliesUpAndHitsWhatIsSolid()
    {
        Arena("0 0 1 1", "0 0 0 5");
        GameObject bullet = Engine.objects.Single(o => o.GetComponent<Bullet>() != null);
        // One unit up is five steps of 10 × 0.02 = 0.2 each.
        Assert.Equal(1f, bullet.transform.position.y, 3);
        // Bullet damage 5 takes the boss from 90 to 85, and the bullet is gone after that.
        Assert.Contains("boss=85", Play("0 0 0 20"));
        Assert.DoesNotContain(bullet, Engine.objects);
        // A layer-8 body at y 2 lies between the hero and the boss. The next bullet stops on it,
        // so the boss keeps 85.
        Body(0, 2, 8);
        Assert.Contains("boss=85", Play("0 0 1 1", "0 0 0 30"));
        Assert.Equal(0, Count<Bullet>());
    }

    [Fact]
    public void BossShowsItsHurtStagesAndDies()
    {
        Arena("0 0 0 1");
        // Health runs 90 → 34 → 16 → 0 across the three hits, and each stage is checked after one
        // frame.
        Enemy.Instance.TakeDamage(56);
        Assert.Contains("boss=34 portrait=hurtBoss dialog=secondMessage", Play("0 0 0 1"));
        Enemy.Instance.TakeDamage(18);
        Assert.Contains("portrait=superHurtBoss dialog=thirdMessage", Play("0 0 0 1"));
        Enemy.Instance.TakeDamage(16);
        Assert.Contains("heroActive=False boss=0 portrait=deadBoss dialog=deadMessage", Play("0 0 0 1"));
        Assert.EndsWith("endScreen=True", Program.Status());
        Assert.Equal(1, Enemy.Instance.GetComponent<Animator>().GetInteger("State"));
        Assert.False(Hummer.Instance.gameObject.activeInHierarchy);
    }

    [Fact]
    public void HeroLosesALifeAHitAndDies()
    {
        Arena("0 0 0 1");
        Hero.Instance.GetDamage();
        Assert.Contains("state=1 hearts=2", Play("0 0 0 1"));
        Hero.Instance.GetDamage();
        Assert.Contains("state=2 hearts=1", Play("0 0 0 1"));
        Hero.Instance.GetDamage();
        Assert.Contains("state=3 hearts=0 heroActive=False", Play("0 0 0 1"));
        Assert.All(Program.hearts, h => Assert.Equal("deadHeart", h.sprite.name));
        Assert.Equal("deadHero", Hero.Instance.sprite.sprite.name);
        Assert.EndsWith("endScreen=True", Program.Status());
        Assert.False(Hummer.Instance.gameObject.activeInHierarchy);
    }

    [Fact]
    public void RestartBringsBackTheFight()
    {
        Arena("0 0 0 200");
        Enemy.Instance.TakeDamage(60);
        Assert.Contains("portrait=hurtBoss", Play("0 0 0 1"));
        Hero.Instance.GetDamage();
        Hero.Instance.GetDamage();
        Hero.Instance.GetDamage();
        // A click runs no frame. Right after it the fight is reset, but the hearts still read 0
        // and the dialog is unchanged; one frame later all three hearts are back.
        Assert.Contains("state=0 hearts=0 heroActive=True boss=90 portrait=fullBoss dialog=secondMessage hummer=-4.00,-2.00 endScreen=False", Play("click"));
        Assert.Contains("hearts=3", Play("0 0 0 1"));
        Assert.True(Hummer.Instance.gameObject.activeInHierarchy);
    }

    [Fact]
    public void HummerSwingsAndHurtsTheHeroOncePerCooldown()
    {
        Assert.Contains("hummer=-3.00,-2.00", Arena("0 0 0 112"));
        Hummer.Instance.transform.position = new Vector2(3.995f, -2);
        Assert.Contains("hummer=3.99,-2.00", Play("0 0 0 2"));
        // Standing on the hummer costs one heart. After that its collider stays off for more than
        // 240 frames but is back within 260, that is between 4.8 and 5.2 seconds.
        Hero.Instance.transform.position = Hummer.Instance.transform.position;
        Assert.Contains("state=1 hearts=2", Play("0 0 0 1"));
        BoxCollider2D box = Hummer.Instance.GetComponent<BoxCollider2D>();
        Assert.False(box.enabled);
        Play("0 0 0 240");
        Assert.False(box.enabled);
        Play("0 0 0 20");
        Assert.True(box.enabled);
    }

    [Fact]
    public void DamageRegHurtsOnlyTheHeroOncePerContact()
    {
        Arena("0 0 0 1");
        // A body with a Rigidbody2D on damageReg's spot costs no heart, so only the hero is hurt.
        // The hero standing there for five frames loses just one heart, because a contact starts
        // only once.
        Body(3, 0, 0).AddComponent<Rigidbody2D>();
        Assert.Contains("hearts=3", Play("0 0 0 2"));
        Hero.Instance.transform.position = new Vector2(3, 0);
        Assert.Contains("hearts=2", Play("0 0 0 5"));
    }

    [Fact]
    public void DieTakesTheHummerOutOfTheScene()
    {
        Arena("0 0 0 1");
        Hummer.Instance.Die();
        // After Die the hummer stays at its start, -4,-2, through 50 frames.
        Assert.Contains("hummer=-4.00,-2.00", Play("0 0 0 50"));
    }
}
