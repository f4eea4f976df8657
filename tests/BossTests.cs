/*
 * Plays the boss fight through the boss's messages and checks what each stage does. The
 * constructor builds the hero, then the boss under a pivot, and uses reflection to give every
 * public field of BigBossAnims a placeholder part, so the boss code finds each one set. Hit and
 * Attack let the boss react over real frames: Hit is one blow, and Attack waits for the boss to
 * pick an attack. The last test sends the messages in fight order, so each stage starts from the
 * state the one before it left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
    ThirdPersonController hero;
    BigBossAnims boss;
    GameObject hitter;

    /// <summary>The hero at x 0 and the boss at x 10 under its pivot, with every part it moves.</summary>
    public BossTests()
    {
        hero = Hero();
        var pivot = new GameObject("bossPivot");
        pivot.transform.position = new Vector3(10, 2, 0);
        var body = new GameObject("boss");
        body.transform.parent = pivot.transform;
        body.AddComponent<Animation>();
        body.AddComponent<AudioSource>();
        body.AddComponent<Renderer>();
        body.AddComponent<SphereCollider>().enabled = false;
        body.AddComponent<CapsuleCollider>().enabled = false;
        boss = body.AddComponent<BigBossAnims>();
        // Each field gets a fresh object at (20, 20, 0), far from the hero at x 0. The type check
        // then decides whether the field gets the GameObject, its Transform, or a new
        // ParticleEmitter on it. Fields of any other type are left alone, which is why the
        // texture, the sounds and tracaFinal are set by hand below.
        foreach (var field in typeof(BigBossAnims).GetFields())
        {
            var part = new GameObject(field.Name);
            part.transform.position = new Vector3(20, 20, 0);
            if (field.FieldType == typeof(GameObject)) field.SetValue(boss, part);
            if (field.FieldType == typeof(Transform)) field.SetValue(boss, part.transform);
            if (field.FieldType == typeof(ParticleEmitter)) field.SetValue(boss, part.AddComponent<ParticleEmitter>());
        }
        boss.ojoRoto = new Texture();
        boss.sonidos = new AudioClip[8];
        boss.tracaFinal = new[] { new GameObject("traca") };
        // These parts start inactive, so the tests can see the boss switch each one on at its
        // stage.
        foreach (GameObject hidden in new[] { boss.explosion1, boss.explosion2, boss.Soldadura1, boss.Soldadura2, boss.grupoViga, boss.rayoElectrico, boss.tracaFinal[0] })
            hidden.SetActive(false);
        boss.camPosMata1.position = new Vector3(5, 5, -8);
        boss.manoIzqT.transform.position = new Vector3(8, 2, 0);
        boss.fire1.transform.parent = Level.Box("flames", 8, 1, 4, 2, true).transform;
        boss.ManoSoldador.AddComponent<Animation>();
        foreach (GameObject thrown in new[] { boss.caja, boss.barril, boss.contenedor1, boss.contenedor2 })
        {
            thrown.AddComponent<BoxCollider>();
            thrown.AddComponent<Renderer>();
            thrown.AddComponent<Rigidbody>().isKinematic = true;
            // Only the crate and the barrel get UseGravityOnCollision. The thrown-crate test
            // expects the crate's gravity to be switched on once it hits.
            if (thrown == boss.caja || thrown == boss.barril) thrown.AddComponent<UseGravityOnCollision>();
        }
        boss.caja.transform.position = new Vector3(16, 2, 0);
        // The hitter waits at x 30, clear of everything, until Hit moves it.
        hitter = Level.Box("hitter", 30, 2, 1, 1);
        hitter.AddComponent<Rigidbody>().useGravity = false;
    }

    /// <summary>
    /// Puts the hitter on the boss for one frame, so the engine sees them overlap. It then takes
    /// the hitter back to x 30 for a frame, so each call is one separate touch and not a held one.
    /// </summary>
    void Hit()
    {
        hitter.transform.position = At(boss);
        Engine.Step();
        hitter.transform.position = new Vector3(30, 2, 0);
        Engine.Step();
    }

    /// <summary>
    /// Steps up to 1000 frames and returns the first of these eight attack animations seen playing,
    /// or null if none starts. The NB names are the ones the tests expect once the boss has reached
    /// a later stage.
    /// </summary>
    string Attack()
    {
        string[] attacks = { "BITRecoge", "BIBRecoge", "BDTRecoge", "BDBRecoge", "FlameTower", "PreRayo", "FlameTowerNB", "PreRayoNB" };
        for (int i = 0; i < 1000; i++)
        {
            Engine.Step();
            // FirstOrDefault keeps the array's order, so if two played at once the one listed
            // earlier would be returned.
            string playing = attacks.FirstOrDefault(boss.animation.IsPlaying);
            if (playing != null) return playing;
        }
        return null;
    }

    [Fact]
    public void AttacksArePickedByStageAndUpdateBotAfterLoadRestoresStageThree()
    {
        Assert.DoesNotContain("NB", Attack());
        // Loading at stage three must rebuild that stage's look: the broken-eye texture,
        // explosion2 and Soldadura2.
        boss.updateBotAfterLoad(3);
        Assert.Same(boss.ojoRoto, boss.renderer.material.mainTexture);
        Assert.True(boss.explosion2.activeSelf && boss.Soldadura2.activeSelf);
        // Stopping the current animation makes Attack wait for the next attack, chosen at stage
        // three.
        boss.animation.Stop();
        Assert.Equal("PreRayoNB", Attack());
        Engine.Run(0.4f);
        Assert.True(boss.animation.IsPlaying("TiemblaNB"));
        Assert.True(boss.rayoElectrico.activeSelf);
    }

    [Fact]
    public void ThrownCrateThatReachesTheHeroKillsHim()
    {
        Engine.Run(0.5f);
        boss.SendMessage("AtacaBIT");
        // Gives the crate, starting at x 16, up to 300 frames to reach the hero at x 0.
        for (int i = 0; i < 300 && !hero.isMatado(); i++) Engine.Step();
        Assert.True(hero.isMatado());
        Assert.True(boss.caja.rigidbody.useGravity);
        Assert.Contains("Deaths by enemies: 1", Score());
    }

    [Fact]
    public void CutscenesMoveTheCameraAdvanceTheStagesAndTheFinaleEndsTheLevel()
    {
        Engine.Run(0.5f);
        boss.SendMessage("mataBrazos");
        Engine.Run(1);
        Assert.True(Vector3.Distance(new Vector3(5, 5, -8), At(Cam)) < 0.01f);
        Engine.Run(0.5f);
        // The first hit must kill the left arm and the second the right. After the second,
        // explosion1 shows and the boss's own collider is off.
        Hit();
        Assert.True(boss.animation.IsPlaying("MataBrazoI"));
        Hit();
        Assert.True(boss.animation.IsPlaying("MataBrazoD"));
        Assert.True(boss.explosion1.activeSelf);
        Assert.False(boss.collider.enabled);
        boss.animation.Stop();
        Assert.Contains("NB", Attack());
        boss.SendMessage("SueldaCanon");
        Engine.Run(9);
        Assert.True(boss.Soldadura1.activeSelf && boss.Soldadura2.activeSelf);
        boss.SendMessage("pegaConViga");
        Engine.Run(1.5f);
        Assert.True(boss.grupoViga.activeSelf);
        Hit();
        Assert.True(boss.animation.IsPlaying("Tambalea"));
        Assert.Same(boss.ojoRoto, boss.renderer.material.mainTexture);
        boss.SendMessage("tiraBarriles");
        Engine.Run(3.5f);
        // The tolerance is three decimal places. After the barrels, platBarriles must sit at 350
        // degrees about z.
        Assert.Equal(350, boss.platBarriles.transform.eulerAngles.z, 3);
        // Five more hits must not start the finale yet. The sixth shows tracaFinal two seconds
        // later, and the last hit leads to the Continue button.
        for (int i = 0; i < 5; i++) Hit();
        Assert.False(boss.tracaFinal[0].activeSelf);
        Hit();
        Engine.Run(2);
        Assert.True(boss.tracaFinal[0].activeSelf);
        Hit();
        Engine.Run(8.5f);
        Assert.True(Shows("Continue"));
        GUI.Click("Continue");
        Engine.Run(2);
        Assert.False(Shows("Continue"));
    }
}
