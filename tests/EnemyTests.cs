/*
 * Checks that each kind of enemy kills the hero once and that he comes back at his spawn point. A
 * second test times the robot's fire against its arm movement. Robot builds a MadBot3 turned 270
 * degrees about y, so its forward points along -x. It gets a trigger box and the arm and fire
 * parts it drives. Enemy picks one of three set-ups by name: the robot, the crusher, or a falling
 * block.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    static MadBot3 Robot(float x)
    {
        var bot = new GameObject("madbot");
        bot.transform.position = new Vector3(x, 0.5f, 0);
        bot.transform.localEulerAngles = new Vector3(0, 270, 0);
        bot.AddComponent<CharacterController>();
        bot.AddComponent<BoxCollider>().size = new Vector3(2, 1, 1);
        bot.GetComponent<BoxCollider>().isTrigger = true;
        var script = bot.AddComponent<MadBot3>();
        script.brazoIzq = new GameObject("armL");
        script.brazoDch = new GameObject("armR");
        script.fire1 = new GameObject("fire1").AddComponent<ParticleEmitter>();
        script.fire2 = new GameObject("fire2").AddComponent<ParticleEmitter>();
        return script;
    }

    static GameObject Enemy(string kind)
    {
        if (kind == "MadBot3") return Robot(1.2f).gameObject;
        if (kind == "apisona")
        {
            var crusher = Level.Box("crusher", 0, 0.5f, 1, 1, true);
            crusher.transform.localEulerAngles = new Vector3(270, 0, 0);
            crusher.AddComponent<AudioSource>();
            crusher.AddComponent<apisona>();
            return crusher;
        }
        // The block starts at x 2 and slides along -x at 3 units a second, towards the hero at x
        // 0.
        var block = Level.Box("block", 2, 0.5f, 1, 1);
        block.AddComponent<Renderer>();
        block.AddComponent<Rigidbody>().velocity = new Vector3(-3, 0, 0);
        block.AddComponent<UseGravityOnCollision>();
        return block;
    }

    [Theory]
    [InlineData("apisona")]
    [InlineData("MadBot3")]
    [InlineData("block")]
    public void KillsTheHeroOnceAndHeComesBackAtTheSpawnPoint(string kind)
    {
        var hero = Hero(-4);
        // The spawn point is at x -4. After one frame the hero is moved to x 0, near the enemy, so
        // his return to -4 can be measured.
        Engine.Step();
        hero.transform.position = new Vector3(0, 0.5f, 0);
        // A 0.04 second tap of the left arrow is given before the enemy exists. After the kill,
        // his direction's x must read 1.
        Hold(KeyCode.LeftArrow, 0.04f);
        GameObject enemy = Enemy(kind);
        for (int i = 0; i < 200 && !hero.isMatado(); i++) Engine.Step();
        Assert.True(hero.isMatado());
        Assert.True(hero.animation.IsPlaying("death"));
        Assert.True(GameObject.Find("gritoMuere").audio.isPlaying);
        Assert.Equal(1, hero.GetDirection().x, 3);
        // The hero must be back within 0.1 of his spawn after 1.4 seconds. He must also be
        // controllable again and on layer 14.
        Engine.Run(1.4f);
        Assert.True(Vector3.Distance(new Vector3(-4, 0.5f, 0), At(hero)) < 0.1f);
        Assert.True(hero.getControllable());
        Assert.Equal(14, hero.gameObject.layer);
        Assert.Contains("Deaths by enemies: 1", Score());
        // Only the block is checked afterwards. Two seconds on, it must be below y 0, faded past
        // half alpha, and without an enabled collider.
        if (kind == "block")
        {
            Engine.Run(2);
            Assert.True(At(enemy).y < 0);
            Assert.True(enemy.renderer.material.color.a < 0.5f);
            Assert.False(enemy.collider.enabled);
        }
    }

    [Fact]
    public void RobotFireGoesOffAndOnWithItsArms()
    {
        Level.Box("floor", 0, -0.5f, 20, 1);
        Level.Hero(new Vector3(-8, 0.5f, 0));
        MadBot3 bot = Robot(0);
        Engine.Run(2.05f);
        Assert.True(bot.fire1.emit);
        float armsDown = 0, fireOff = 0;
        // Steps until the fire has gone off and then come back on. Along the way it records when
        // the fire stopped and when the right arm first reached 90 degrees.
        while (!bot.fire1.emit || fireOff == 0)
        {
            Engine.Step();
            if (!bot.fire1.emit && fireOff == 0) fireOff = Time.time;
            if (bot.brazoDch.transform.localEulerAngles.x == 90 && armsDown == 0) armsDown = Time.time;
        }
        // The fire stops within 0.25 seconds after 2.05 seconds. The arm reaches 90 degrees 2.6 to
        // 2.8 seconds later, and the fire restarts 3.4 to 3.6 seconds after that.
        Assert.InRange(fireOff, 2.05f, 2.3f);
        Assert.InRange(armsDown - fireOff, 2.6f, 2.8f);
        Assert.InRange(Time.time - armsDown, 3.4f, 3.6f);
        Assert.True(bot.fire2.emit);
        Assert.InRange(bot.brazoDch.transform.localEulerAngles.x, 0, 45);
        Assert.InRange(At(bot).x, -1.01f, 0.01f);
    }
}
