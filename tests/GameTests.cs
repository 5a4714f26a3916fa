/*
 * Checks shots, enemies, meteors, particles, screen shake, stars and menu buttons by building
 * objects with Scene's helpers, stepping Engine by hand with chosen deltaTimes, and asserting on
 * positions, HP, score, state enums and counts found through FindObjectsOfType. Some tests call
 * script methods such as OnHit or ShakeShake directly between Steps, so those methods are checked
 * apart from collisions.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scripts as a scene joins them; the engine's statics mean one test at a time, each from an empty scene.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this empties GameObject.all, pending Destroys
    /// and the touching pairs before every test.
    /// </summary>
    public GameTests() => Engine.Clear();

    static T[] Find<T>() where T : Object => Object.FindObjectsOfType<T>();

    /// <summary>
    /// A collider of radius 1 at the origin with only enemyStateCtrl on it, so a shot made at the
    /// origin overlaps it on the next Step.
    /// </summary>
    static enemyStateCtrl Enemy(string tag, float hp)
    {
        enemyStateCtrl enemy = Scene.Make(tag, 0, 0, 1).AddComponent<enemyStateCtrl>();
        enemy.HP = hp;
        return enemy;
    }

    /// <summary>
    /// Pitch is zeroed first, so a pitch within 0.92..1.08 afterwards shows that this message set
    /// it again; these tests read that as the button sound playing. The Step lets Update-driven
    /// state follow the message.
    /// </summary>
    static void Mouse(menuButtonScr button, string message, bool sound)
    {
        button.somBotao.pitch = 0;
        button.gameObject.SendMessage(message);
        Engine.Step(0.01f);
        Assert.Equal(sound, button.somBotao.pitch >= 0.92f && button.somBotao.pitch <= 1.08f);
    }

    [Fact]
    public void PlayerShotFliesUpAndPlaysTheShotSound()
    {
        Scene.Controller();
        AudioSource som = ReferencesScr.Instance.somTiro;
        som.pitch = 0;
        TiroPlayer1Scr shot = Scene.Shot(0, 0);
        shot.speed = 20;
        // Start and Update both run in the first Step, so two 0.5 s Updates at speed 20 move the
        // shot 20 × 0.5 × 2 = 20.
        Engine.Step(0.5f);
        Engine.Step(0.5f);
        Assert.Equal(20f, shot.transform.position.y, 4);
        Assert.True(som.isPlaying);
        Assert.InRange(som.pitch, 0.92f, 1.08f);
    }

    [Fact]
    public void PlayerShotHitsOneEnemyOnceScoresBurstsAndIsDestroyed()
    {
        Scene.Camera();
        Scene.Controller();
        enemyStateCtrl first = Enemy("enemy3", 5), second = Enemy("enemy5", 5);
        Scene.Shot(0, 0);
        Engine.Step(0.01f);
        // Both enemies overlap the one shot, yet their HP drops from 10 to 9 in total, so a shot
        // hits at most one target before it is gone.
        Assert.Equal(9f, first.HP + second.HP);
        Assert.Equal(0, GlobalControllerScr.Instance.score);
        particleScr[] particles = Find<particleScr>();
        Assert.Equal(7, particles.Length);
        Assert.All(particles, p => Assert.InRange(p.angle, 240f, 300f));
        Assert.Empty(Find<TiroPlayer1Scr>());
        // At HP 1 the next single hit kills one enemy, which raises the score from 0 to 1.
        first.HP = second.HP = 1;
        Scene.Shot(0, 0);
        Engine.Step(0.01f);
        Assert.Equal(1, GlobalControllerScr.Instance.score);
    }

    [Fact]
    public void PlayerShotPassesOtherTagsAndDestroysEnemyShots()
    {
        Scene.Controller();
        Scene.Make("Player", 0, 0, 1);
        TiroPlayer1Scr passing = Scene.Shot(0, 0);
        Scene.Make("tiroEnemy1", 10, 0, 1).AddComponent<TiroEnemy1Scr>();
        // Both enemy shots carry the tiroEnemy1 tag but hold different scripts; each is expected
        // to be destroyed and to score once. The shot at x 0 overlaps the Player (0.5 + 1 > 0) and
        // must survive.
        Scene.Make("tiroEnemy1", 20, 0, 1).AddComponent<TiroEnemy5Scr>();
        Scene.Shot(10, 0);
        Scene.Shot(20, 0);
        Engine.Step(0.01f);
        Assert.Equal(new[] { passing }, Find<TiroPlayer1Scr>());
        Assert.Empty(Find<TiroEnemy1Scr>());
        Assert.Empty(Find<TiroEnemy5Scr>());
        Assert.Equal(2, GlobalControllerScr.Instance.score);
    }

    [Fact]
    public void EnemyLosesHPByEachHitAndDiesAtZero()
    {
        screenshakeScr camera = Scene.Camera();
        Scene.Controller();
        enemyStateCtrl enemy = Enemy("enemy2", 3);
        enemy.qtdParticles = 4;
        enemy.particleColor = new Color(1, 0, 0);
        enemy.shakePower = 0.8f;
        // HP 3 − 2 = 1 keeps the enemy alive with no burst; the next hit of 1.5 takes it below
        // zero.
        enemy.OnHit(2);
        Assert.Equal(1f, enemy.HP);
        Assert.Empty(Find<particleScr>());
        enemy.OnHit(1.5f);
        Assert.Equal(0.8f, camera.power);
        Assert.Equal(1, GlobalControllerScr.Instance.score);
        particleScr[] particles = Find<particleScr>();
        Assert.Equal(4, particles.Length);
        // Each particle's colorMesh must be its own clone's child, which relies on Instantiate
        // remapping fields into the copied hierarchy.
        Assert.All(particles, p => Assert.Same(p.transform, p.colorMesh.transform.parent));
        Assert.All(particles, p => Assert.Equal(enemy.particleColor, p.colorMesh.GetComponent<SpriteRenderer>().color));
        // The dead enemy is still found until this Step runs the frame's Destroys.
        Engine.Step(0.01f);
        Assert.Empty(Find<enemyStateCtrl>());
    }

    [Fact]
    public void MeteorSplitsIntoTwoSmallerPiecesUntilGenerationTwo()
    {
        Scene.Camera();
        Scene.Controller();
        enemyStateCtrl meteor = Enemy("enemy1", 1);
        meteor.isMeteor = true;
        for (int gen = 1; gen <= 3; gen++)
        {
            foreach (enemyStateCtrl piece in Find<enemyStateCtrl>()) { piece.OnHit(1); }
            Engine.Step(0.01f);
            enemyStateCtrl[] pieces = Find<enemyStateCtrl>();
            // Each generation hits every piece once: 1 meteor gives 2 pieces, 2 give 4, and the 4
            // of generation 2 leave none; scale is 1/1.2^gen, and the score is 1 + 2 + 4 = 7.
            Assert.Equal(gen < 3 ? 1 << gen : 0, pieces.Length);
            Assert.All(pieces, p => Assert.Equal(gen, p.meteorGen));
            Assert.All(pieces, p => Assert.Equal(1 / System.MathF.Pow(1.2f, gen), p.transform.localScale.x, 4));
        }
        Assert.Equal(7, GlobalControllerScr.Instance.score);
    }

    [Fact]
    public void GrowingEnemyScalesUpEnablingItsScriptsThenTurnsActive()
    {
        enemyStateCtrl meteor = Scene.Meteor(0, 0);
        MonoBehaviour move = meteor.myMonos[0];
        Assert.False(move.enabled);
        // 0.125 s gives scale 0.5, a growth of 4 per second; the next 0.25 s would reach 1.5, but
        // the scale stays at 1 as estado turns active.
        Engine.Step(0.125f);
        Assert.Equal(0.5f, meteor.transform.localScale.x, 4);
        Assert.True(move.enabled);
        Assert.Equal(enemyStateCtrl.Estados.growing, meteor.estado);
        Engine.Step(0.25f);
        Assert.Equal(new Vector3(1, 1, 1), meteor.transform.localScale);
        Assert.Equal(enemyStateCtrl.Estados.active, meteor.estado);
        Assert.NotEqual(Quaternion.identity, meteor.transform.rotation);
    }

    [Fact]
    public void ZigZagSwaysOnASineAndMovesSpeedYPerSecond()
    {
        enemyMoveZigZagScr move = Scene.Make("enemy1", 0, 0).AddComponent<enemyMoveZigZagScr>();
        move.amplitudeX = 2;
        move.speedY = -4;
        // The expected x adds amplitudeX · sin(3t) · deltaTime at t = 0.1 and t = 0.2, and y is −4
        // × 0.2 = −0.8.
        Engine.Step(0.1f);
        Engine.Step(0.1f);
        Assert.Equal(2 * (Mathf.Sin(0.3f) + Mathf.Sin(0.6f)) * 0.1f, move.transform.position.x, 4);
        Assert.Equal(-0.8f, move.transform.position.y, 4);
    }

    [Fact]
    public void ParticleFliesSlowsWaitsShrinksAndIsDestroyed()
    {
        Scene.Controller();
        particleScr particle = Object.Instantiate(ReferencesScr.Instance.particlePrefab).GetComponent<particleScr>();
        particle.SetAngle(90);
        // Angle 90 sends the particle up: y 5 after 0.5 s, then only 1.875 more over the next 0.5
        // s as it slows, before it waits and then shrinks.
        Engine.Step(0.5f);
        Assert.Equal(5f, particle.transform.position.y, 4);
        Engine.Step(0.25f);
        Engine.Step(0.25f);
        Assert.Equal(6.875f, particle.transform.position.y, 4);
        Assert.Equal(particleScr.Estado.esperando, particle.estado);
        Engine.Step(0.25f);
        Assert.Equal(particleScr.Estado.sumindo, particle.estado);
        Assert.Equal(1 - 0.5f / System.MathF.Sqrt(3), particle.transform.localScale.x, 4);
        Engine.Step(1);
        Assert.Empty(Find<particleScr>());
    }

    [Fact]
    public void ParticleTouchingThePlayerDestroysBothAndPassesOthers()
    {
        Scene.Controller();
        GameObject player = Scene.Make("Player", 0, 0, 1), enemy = Scene.Make("enemy1", 10, 0, 1);
        // This clone keeps the prefab's position at the origin, so it overlaps the Player; the
        // second is placed on the enemy, which it must leave alone.
        Object.Instantiate(ReferencesScr.Instance.particlePrefab);
        Object.Instantiate(ReferencesScr.Instance.particlePrefab, new Vector3(10, 0, 0), Quaternion.identity);
        Engine.Step(0.01f);
        Assert.DoesNotContain(player, Find<GameObject>());
        Assert.Contains(enemy, Find<GameObject>());
        Assert.Single(Find<particleScr>());
    }

    [Fact]
    public void ScreenShakeAddsUpToMaxPowerAndSettlesAtRest()
    {
        screenshakeScr camera = Scene.Camera();
        camera.transform.position = new Vector3(3, 4, -10);
        // A zero-length Step lets Start run at the moved position, which the last assert expects
        // the camera to settle back to.
        Engine.Step(0);
        camera.ShakeShake(1.5f);
        Assert.Equal(1.5f, camera.power);
        camera.ShakeShake(1.5f);
        // 1.5 + 1.5 would give 3, but power stops at 2.
        Assert.Equal(2f, camera.power);
        Engine.Step(0.25f);
        Vector3 offset = camera.transform.position - new Vector3(3, 4, -10);
        Assert.NotEqual(default, offset);
        Assert.InRange(offset.x, -1.5f, 1.5f);
        Assert.InRange(offset.y, -1.5f, 1.5f);
        Engine.Step(1);
        Assert.Equal(new Vector3(3, 4, -10), camera.transform.position);
    }

    [Fact]
    public void StarGeneratorSpawnsColouredStarsThatFall()
    {
        starGenScr gen = Scene.StarGen();
        Engine.Step(0.5f);
        // A star made during one Step first updates in the next, so the 0.05 s step drops it
        // downSpeed × 0.05 below height 40.
        Engine.Step(0.05f);
        starScr star = Assert.Single(Find<starScr>());
        Assert.Same(gen.starsParent.transform, star.transform.parent);
        Assert.InRange(star.transform.position.x, gen.minX, gen.maxX);
        // Reading material gives this renderer's own copy, whose colour must be one of gen.colors.
        Assert.Contains(star.GetComponent<MeshRenderer>().material.color, gen.colors);
        Assert.InRange(star.transform.localScale.x, 0.64f, 1.44f);
        Assert.Equal(-10 * star.transform.localScale.x, star.downSpeed, 4);
        Assert.Equal(40 + star.downSpeed * 0.05f, star.transform.position.y, 4);
        Engine.Step(0.05f);
        Assert.Equal(2, Find<starScr>().Length);
    }

    [Fact]
    public void MenuButtonShowsHoverPressAndLeaveAndSetsEstadoOnRelease()
    {
        Scene.Controller();
        menuButtonScr button = Scene.Button();
        SpriteRenderer traco = button.tracos[1].GetComponent<SpriteRenderer>();
        // The first hover plays the sound, a second hover on its own does not, pressing plays it
        // and shows colorClicked, and estado changes only on release, to menuExit; leaving plays
        // the sound and restores colorOff.
        Mouse(button, "OnMouseOver", true);
        Assert.Equal(button.colorOn, traco.color);
        Mouse(button, "OnMouseOver", false);
        Mouse(button, "OnMouseDown", true);
        Assert.Equal(button.colorClicked, traco.color);
        Assert.Equal(GlobalControllerScr.Estados.menu, GlobalControllerScr.Instance.estado);
        Mouse(button, "OnMouseUp", false);
        Assert.Equal(GlobalControllerScr.Estados.menuExit, GlobalControllerScr.Instance.estado);
        Mouse(button, "OnMouseExit", true);
        Assert.Equal(button.colorOff, traco.color);
    }

    [Theory]
    [InlineData(menuButtonScr.ButtonType.gameplay, true, false, GlobalControllerScr.Estados.gameOverExit)]
    [InlineData(menuButtonScr.ButtonType.mainMenu, false, false, GlobalControllerScr.Estados.gameOverExit)]
    [InlineData(menuButtonScr.ButtonType.gameplay, false, true, GlobalControllerScr.Estados.menu)]
    public void ButtonReleaseSetsTheEstadoOfItsTypeOnlyOverTheButton(menuButtonScr.ButtonType type, bool gameOverButton, bool leaveFirst, GlobalControllerScr.Estados estado)
    {
        Scene.Controller();
        menuButtonScr button = Scene.Button();
        button.myButtonType = type;
        button.gameOverButton = gameOverButton;
        Mouse(button, "OnMouseOver", true);
        Mouse(button, "OnMouseDown", true);
        if (leaveFirst) { Mouse(button, "OnMouseExit", true); }
        Mouse(button, "OnMouseUp", false);
        Assert.Equal(estado, GlobalControllerScr.Instance.estado);
    }
}
