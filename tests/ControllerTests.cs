using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class ControllerTests
{
    /// <summary>Adds a scene of the test's own after the build's scenes, once, and starts it.</summary>
    static void Begin(string scene, System.Action build)
    {
        Scenes.Register();
        if (added.Add(scene))
            Host.AddScene(scene, build);
        Host.StartScene(scene);
        Host.Step();
    }

    static System.Collections.Generic.HashSet<string> added = new System.Collections.Generic.HashSet<string>();

    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    static void ThirdPersonScene()
    {
        GameObject player = Make("Player", Vector3.zero);
        player.AddComponent<CharacterController>();
        player.AddComponent<PlayerController>();
        Make("Model", Vector3.zero, player.transform).AddComponent<Animator>();
        Make("Look Point", new Vector3(0, 1.5f, 0), player.transform).tag = "LookPoint";
        GameObject cam = Make("Camera", new Vector3(0, 1.5f, -2));
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraFollow>();
    }

    static void JoystickScene()
    {
        GameObject player = Make("Player", Vector3.zero);
        player.AddComponent<FirstPersonController>();
        JoystickMove move = player.AddComponent<JoystickMove>();
        move.fixedJoystick = AddJoystick<FixedJoystick>("Fixed", new Vector3(150, 150, 0));
        AddJoystick<FloatingJoystick>("Floating", Vector3.zero);
    }

    static T AddJoystick<T>(string name, Vector3 position) where T : Joystick
    {
        GameObject area = Make(name, Vector3.zero);
        GameObject background = new GameObject(name + " Background", typeof(RectTransform));
        background.transform.SetParent(area.transform, false);
        background.transform.localPosition = position;
        GameObject handle = new GameObject(name + " Handle", typeof(RectTransform));
        handle.transform.SetParent(background.transform, false);
        T joystick = (typeof(T) == typeof(FixedJoystick) ? background : area).AddComponent<T>();
        joystick.background = (RectTransform)background.transform;
        joystick.background.sizeDelta = new Vector2(200, 200);
        joystick.handle = (RectTransform)handle.transform;
        return joystick;
    }

    [Fact]
    public void ThirdPersonPlayerWalksAndRunsAlongTheCameraYaw()
    {
        Begin("Third Person", ThirdPersonScene);
        Transform player = Play.Find("Player").transform;
        Animator anim = Play.Get<Animator>("Model");

        Play.Do("hold Mouse X 1", "wait 0.28", "hold Mouse X 0", "wait 1");
        Assert.Equal(90, Play.Find("Camera").transform.eulerAngles.y, 0);

        Play.Do("hold Vertical 1", "wait 1");
        Assert.Equal(90, player.eulerAngles.y, 0);
        Assert.Equal(1, player.position.x, 1);
        Assert.InRange(anim.GetFloat("Locomotion"), 0.45f, 0.5f);

        Play.Do("hold LeftShift 1", "wait 1");
        Assert.Equal(3, player.position.x, 1);
        Assert.InRange(anim.GetFloat("Locomotion"), 0.95f, 1f);
        Assert.Equal(2, Vector3.Distance(Play.Find("Camera").transform.position, Play.Find("Look Point").transform.position), 3);
    }

    [Fact]
    public void FixedJoystickDrivesTheFirstPersonController()
    {
        Begin("Joysticks", JoystickScene);
        FixedJoystick joystick = Play.Get<FixedJoystick>("Fixed Background");

        Play.Do("touch Fixed Background 200 150");
        Assert.Equal(0.5f, joystick.Horizontal, 3);
        Assert.Equal(0f, joystick.Vertical, 3);
        Play.Do("wait 1");
        Assert.Equal(2.5f, Play.Find("Player").transform.position.x, 1);

        Play.Do("lift Fixed Background", "wait 1");
        Assert.Equal(0f, joystick.Horizontal);
        Assert.Equal(2.5f, Play.Find("Player").transform.position.x, 1);
    }

    [Fact]
    public void FloatingJoystickAppearsWhereTouchedAndHidesWhenLifted()
    {
        Begin("Joysticks", JoystickScene);
        FloatingJoystick joystick = Play.Get<FloatingJoystick>("Floating");
        GameObject background = Play.Find("Floating Background");
        Assert.False(background.activeSelf);

        Play.Do("touch Floating 400 300");
        Assert.True(background.activeSelf);
        Assert.Equal(new Vector3(400, 300, 0), background.transform.position);
        Play.Do("drag Floating 400 200");
        Assert.Equal(-1f, joystick.Vertical, 3);

        Play.Do("lift Floating");
        Assert.False(background.activeSelf);
        Assert.Equal(0f, joystick.Vertical);
    }

    [Theory]
    [InlineData(JoystickMode.Horizontal, 0.3f, 0f)]
    [InlineData(JoystickMode.Vertical, 0f, 0.4f)]
    public void JoystickInOneAxisModeDropsTheOther(JoystickMode mode, float horizontal, float vertical)
    {
        Begin("Joysticks", JoystickScene);
        FixedJoystick joystick = Play.Get<FixedJoystick>("Fixed Background");
        joystick.joystickMode = mode;

        joystick.OnDrag(new PointerEventData { position = new Vector2(180, 190) });
        Assert.Equal(horizontal, joystick.Horizontal, 3);
        Assert.Equal(vertical, joystick.Vertical, 3);
    }
}
