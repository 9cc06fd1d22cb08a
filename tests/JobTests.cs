using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's engine is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    static Creature AddCreature(string name, ColorFlags colors)
    {
        Creature creature = Add<Creature>(name);
        creature.VisibleColors = colors;
        creature.gameObject.AddComponent<Animator>();
        creature.gameObject.AddComponent<Rigidbody2D>();
        GameObject child = new GameObject(name + " controller");
        child.transform.parent = creature.transform;
        child.AddComponent<CreatureController>().Feet = child.AddComponent<FeetCollider>();
        return creature;
    }

    [Fact]
    public void ClickSelectsCreatureAndFadesColorObjectToOverlap()
    {
        Creature red = null, green = null;
        SpriteRenderer sprite = null;
        Engine.Scenes.Clear();
        Engine.Scenes.Add(() =>
        {
            Add<GameStateManager>("state");
            Add<ColorManager>("colors").ColorChangeSound = Add<AudioSource>("sound");
            red = AddCreature("red", ColorFlags.RedSpectrum);
            green = AddCreature("green", ColorFlags.GreenSpectrum);
            sprite = Add<SpriteRenderer>("block");
            sprite.gameObject.AddComponent<ColorObjBasic>().Colors = new ColorFlags(true, true, false);
        });
        SceneManager.LoadScene(0);
        Engine.Frame(0.25f);

        green.gameObject.SendMessage("OnMouseDown");
        for (int i = 0; i < 4; i++)
        {
            Engine.Frame(0.25f);
        }

        Assert.Same(green, Object.FindObjectOfType<GameStateManager>().SelectedCreature);
        Assert.True(green.GetComponent<Animator>().GetBool("Selected"));
        Assert.False(red.GetComponent<Animator>().GetBool("Selected"));
        Assert.Equal(new Color(0.1f, 0.8f, 0.1f, 1), sprite.color);
    }
}
