/*
 * Plays the example scene through Run commands and checks shooting, weapon switching, movement,
 * enemy behaviour, deaths, pickups, the round clock, winning, losing and pause. The commands aim
 * at a world point, hold, press or release a button, set an input axis, click a named button or
 * let game time pass, and Run returns the shown texts as "Name: value" lines. Tests read state
 * from named objects through Get and GameObject.Find, and UnityEngine's Find here only returns
 * active objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class GameplayTests
{
    [Fact]
    public void RifleHitsWhatTheCentreAimsAtForItsDamageAtItsRate()
    {
        var game = New();
        var enemy = Get<DestroyableObject>("Enemy1");
        // (0, 1, 10) is where Enemy1 stands; one shot takes it from 30 to 20, and a second within
        // the next 0.25 seconds takes it to 10.
        game.Run("aim 0 1 10");
        game.Run("hold Fire1");
        game.Run("wait 0.05");
        Assert.Equal(20, enemy.CurrentHealth);
        Assert.NotNull(GameObject.Find("Blood(Clone)"));
        var bar = Get<Healthbar>("Enemy1Healthbar");
        // The hidden bar keeps 20/30 from the first shot while health drops to 10, so a bar is
        // only updated while it is active.
        bar.gameObject.SetActive(false);
        game.Run("wait 0.25");
        Assert.Equal(10, enemy.CurrentHealth);
        Assert.Equal(20 / 30f, bar.healthbar.fillAmount);
        game.Run("release Fire1");
        // A shot at the ground leaves Impact rather than Blood, and the enemy keeps its 10 health.
        game.Run("aim 0 0 5");
        game.Run("hold Fire1");
        game.Run("wait 0.15");
        Assert.NotNull(GameObject.Find("Impact(Clone)"));
        Assert.Equal(10, enemy.CurrentHealth);
    }

    [Fact]
    public void LauncherBulletFliesAndDamagesWithinItsRadius()
    {
        var game = New();
        // NextWeapon switches from weapon 0 to 1; the bullet is still flying after 0.1 seconds,
        // kills Enemy2 within 1 second, leaves Enemy1 outside its radius at full 30, and then is
        // gone.
        game.Run("aim 5 1 15");
        game.Run("press NextWeapon");
        game.Run("hold Fire1");
        game.Run("wait 0.1");
        game.Run("release Fire1");
        Assert.NotNull(Object.FindObjectOfType<Bullet>());
        Assert.Contains("KillsText: Kill enemies: 1/3", game.Run("wait 1"));
        Assert.True(Get<DestroyableObject>("Enemy2").CurrentHealth <= 0);
        Assert.Equal(30, Get<DestroyableObject>("Enemy1").CurrentHealth);
        Assert.Null(Object.FindObjectOfType<Bullet>());
    }

    [Fact]
    public void FlamethrowerPlaysAtBulletSpeed()
    {
        var game = New();
        // PrevWeapon wraps from weapon 0 to weapon 2; its particle start speed is expected to be
        // 10.
        game.Run("press PrevWeapon");
        game.Run("hold Fire1");
        game.Run("wait 0.05");
        var flame = Get<ParticleSystem>("Flame");
        Assert.True(flame.isPlaying);
        Assert.Equal(10, flame.startSpeed);
    }

    [Fact]
    public void SwitchingWrapsAroundAndShowsOnlyTheCurrentWeapon()
    {
        var game = New();
        var player = Get<Player>("Player");
        void Expect(int id)
        {
            Assert.Equal(id, player.CurrentWeaponID);
            Assert.Equal(id, Get<Animator>("Player").GetInteger("weaponType"));
            // Only the current weapon's object is active, out of the three.
            Assert.Equal(Enumerable.Range(0, 3).Select(i => i == id), player.weapons.Select(w => w.gameObject.activeSelf));
        }
        // Buttons wrap both ways: 0 goes back to 2, then 2 goes on to 0.
        game.Run("press PrevWeapon");
        Expect(2);
        game.Run("press NextWeapon");
        Expect(0);
        game.Run("axis Mouse ScrollWheel 1");
        // The wait lets a frame read the scroll axis before checking; +1 goes to the next weapon
        // and -1 goes back.
        game.Run("wait 0.01");
        Expect(1);
        game.Run("axis Mouse ScrollWheel -1");
        game.Run("wait 0.01");
        Expect(0);
    }

    [Fact]
    public void PlayerWalksAlongTheCameraAndJumpsFromTheGround()
    {
        var game = New();
        var player = GameObject.Find("Player").transform;
        // Aiming along +x with Vertical at 1 for 1 second moves the player about 5 units along x,
        // while z stays near 0.
        game.Run("aim 10 1.6 0");
        game.Run("axis Vertical 1");
        game.Run("wait 1");
        game.Run("axis Vertical 0");
        game.Run("wait 0.1");
        Assert.InRange(player.position.x, 4.5f, 5.5f);
        Assert.InRange(player.position.z, -0.1f, 0.1f);
        game.Run("press Jump");
        game.Run("wait 0.2");
        float height = player.position.y;
        Assert.True(height > 0.5f);
        // A second Jump in mid-air adds less than 0.5 more height, and after 2 seconds the player
        // is back on the ground at 0, to 2 decimals.
        game.Run("press Jump");
        game.Run("wait 0.1");
        Assert.True(player.position.y < height + 0.5f);
        game.Run("wait 2");
        Assert.Equal(0, player.position.y, 2);
    }

    [Fact]
    public void EnemyIdlesAtHomeThenChasesAndAttacksThePlayer()
    {
        var game = New();
        var enemy = GameObject.Find("Enemy1").transform;
        var player = GameObject.Find("Player").transform;
        game.Run("wait 1");
        // Enemy1 stays at home while the player is far away.
        Assert.Equal(10, enemy.position.z);
        game.Run("axis Vertical 1");
        game.Run("wait 0.8");
        game.Run("axis Vertical 0");
        // Within 2.5 seconds the enemy closes to about 2 units and hits the player once, to 90%.
        Assert.Contains("PlayerHealthbar: 90%", game.Run("wait 2.5"));
        Assert.True(Vector3.Distance(enemy.position, player.position) <= 2.01f);
    }

    [Fact]
    public void EnemyTurnsOnAShooterFromAfarAndWalksHomePastItsLeash()
    {
        var game = New();
        var enemy = GameObject.Find("Enemy3").transform;
        var post = enemy.position;
        game.Run("aim -5 1 25");
        // The short wait lets the aim apply before the shot.
        game.Run("wait 0.01");
        game.Run("hold Fire1");
        game.Run("wait 0.05");
        game.Run("release Fire1");
        game.Run("wait 3");
        // A single hit from afar draws Enemy3 8 to 10 units from its post within 3 seconds. It
        // stays within 20 units, then walks back to within 1 unit without ever damaging the
        // player.
        Assert.InRange(Vector3.Distance(enemy.position, post), 8, 10);
        game.Run("wait 5");
        Assert.True(Vector3.Distance(enemy.position, post) < 20);
        game.Run("wait 10");
        Assert.True(Vector3.Distance(enemy.position, post) <= 1);
        Assert.Equal(100, Get<PlayerDestroyableObject>("Player").CurrentHealth);
    }

    [Fact]
    public void DeadEnemyFallsAsRagdollCountsAndIsRemoved()
    {
        var game = New();
        game.Run("aim 0 1 10");
        game.Run("hold Fire1");
        // Three hits in 0.5 seconds kill Enemy1, which has 30 health.
        string shown = game.Run("wait 0.5");
        var enemy = GameObject.Find("Enemy1");
        Assert.Contains("KillsText: Kill enemies: 1/3", shown);
        // Death turns the enemy into a ragdoll: the collider is off, the child body is no longer
        // kinematic, and the healthbar, NavMeshAgent and Enemy components are removed. Killer
        // progress is 1, and XP is 150 for the unlock plus 1.
        Assert.False(enemy.GetComponent<Collider>().enabled);
        Assert.False(enemy.GetComponentInChildren<Rigidbody>().isKinematic);
        Assert.Null(GameObject.Find("Enemy1Healthbar"));
        Assert.Null(enemy.GetComponent<NavMeshAgent>());
        Assert.Equal(1, AchievementsManager.GetAchievementByID("Killer").CurrentProgress);
        Assert.Equal(150 + 1, AchievementsManager.CurrentXP);
        Assert.Null(enemy.GetComponent<Enemy>());
        game.Run("wait 0.1");
        // Further damage to the dead enemy counts no second kill and adds no XP.
        enemy.GetComponent<DestroyableObject>().TakeDamage(10);
        game.Run("wait 0.1");
        Assert.Equal("Kill enemies: 1/3", Get<UnityEngine.UI.Text>("KillsText").text);
        Assert.Equal(150 + 1, AchievementsManager.CurrentXP);
        game.Run("wait 2.5");
        // This uses == because UnityEngine.Object's operator treats a destroyed object as null,
        // which Assert.Null would not. The body still exists about 2.7 seconds after death and is
        // gone 0.5 seconds later.
        Assert.True(enemy != null);
        game.Run("wait 0.5");
        Assert.True(enemy == null);
    }

    [Fact]
    public void PlayerDeathLosesAndReplayRestoresFullHealth()
    {
        var game = New();
        game.Run("axis Vertical 1");
        game.Run("wait 0.8");
        game.Run("axis Vertical 0");
        // Standing near the enemies for 14 seconds is enough to lose.
        Assert.Contains("EndText: You lose!", game.Run("wait 14"));
        Assert.Equal(GameState.End, GameMenu.Instance.state);
        Assert.Contains("PlayerHealthbar: 100%", game.Run("click ReplayButton"));
        Assert.Equal(GameState.Game, GameMenu.Instance.state);
        // Replay leaves timeScale back at 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MedkitHealsPlaysItsSoundAndRespawns()
    {
        var game = New();
        var body = Get<PlayerDestroyableObject>("Player");
        game.Run("wait 5.1");
        // Health goes from 100 to 50, and walking onto the medkit raises it to 70, so the pickup
        // heals 20.
        body.TakeDamage(50);
        var medkit = GameObject.Find("Medkit(Clone)");
        var sound = medkit.GetComponent<Heal>().collectSound;
        game.Run("aim 3 0.5 4");
        game.Run("axis Vertical 1");
        game.Run("wait 1");
        game.Run("axis Vertical 0");
        Assert.Equal(70, body.CurrentHealth);
        // The pickup's sound is played through SoundPlayer.
        Assert.Same(sound, Get<AudioSource>("SoundPlayer").clip);
        // This uses == because UnityEngine.Object's operator treats a destroyed object as null.
        Assert.True(medkit == null);
        game.Run("axis Vertical -1");
        game.Run("wait 1");
        game.Run("axis Vertical 0");
        // The medkit has not respawned 4.5 seconds after the walk back starts, but it is there 0.5
        // seconds later.
        game.Run("wait 3.5");
        Assert.Null(GameObject.Find("Medkit(Clone)"));
        game.Run("wait 0.5");
        Assert.NotNull(GameObject.Find("Medkit(Clone)"));
    }

    [Fact]
    public void SpawnedPickupHidesBeyondItsDistanceToThePlayer()
    {
        var game = New();
        game.Run("wait 5.1");
        // The reference is taken while the medkit is active, because GameObject.Find skips
        // inactive objects.
        var medkit = GameObject.Find("Medkit(Clone)");
        game.Run("axis Vertical -1");
        game.Run("wait 3");
        // Three seconds of walking away hide the medkit, and two seconds of walking back show it
        // again.
        Assert.False(medkit.activeSelf);
        game.Run("axis Vertical 1");
        game.Run("wait 2");
        Assert.True(medkit.activeSelf);
    }

    [Fact]
    public void RoundIsLostOnTimeAndReplayAddsAMinute()
    {
        var game = New();
        Get<GameController>("GameController").gameTime = 3;
        // 1.5 of the 3 seconds remain but the clock shows 01, so part seconds are dropped.
        Assert.Contains("TimeText: Time : 00 : 01", game.Run("wait 1.5"));
        Assert.Contains("EndText: You lose!", game.Run("wait 2"));
        // After replay the clock reads 00 : 59, just under a minute.
        Assert.Contains("TimeText: Time : 00 : 59", game.Run("click ReplayButton"));
    }

    [Fact]
    public void ThirdKillWinsTheRound()
    {
        var game = New();
        game.Run("wait 0.1");
        foreach (string enemy in new[] { "Enemy1", "Enemy2", "Enemy3" })
            Get<DestroyableObject>(enemy).TakeDamage(30);
        string shown = game.Run("wait 0.1");
        Assert.Contains("KillsText: Kill enemies: 3/3", shown);
        Assert.Contains("EndText: You win!", shown);
        // A win leaves no active ReplayButton.
        Assert.Null(GameObject.Find("ReplayButton"));
    }

    [Fact]
    public void PauseStopsTheRoundAndResumeRestartsIt()
    {
        var game = New();
        var time = Get<UnityEngine.UI.Text>("TimeText");
        // While paused, the clock text stays fixed and 2 seconds of firing leave Enemy1 at 30.
        // After resume, both change.
        game.Run("wait 0.5");
        game.Run("click PauseButton");
        string paused = time.text;
        game.Run("aim 0 1 10");
        game.Run("hold Fire1");
        game.Run("wait 2");
        Assert.Equal(paused, time.text);
        Assert.Equal(30, Get<DestroyableObject>("Enemy1").CurrentHealth);
        game.Run("click ResumeButton");
        game.Run("wait 1.5");
        Assert.NotEqual(paused, time.text);
        Assert.True(Get<DestroyableObject>("Enemy1").CurrentHealth < 30);
        // Opening the profile during play puts the game in the Pause state and shows PausePanel.
        game.Run("click ProfileButton");
        Assert.Equal(GameState.Pause, GameMenu.Instance.state);
        Assert.NotNull(GameObject.Find("PausePanel"));
    }
}
