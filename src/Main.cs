/*
 * Sets up the game in Awake in a fixed order: static tables, then the profile, then the UI root
 * with the tip layer as its first child, and last the audio and coroutine host on this object.
 */
using UnityEngine;

/* 
 * 启动：读表、读玩家数据，准备 UI 根、飘字、声音和协程
 */
public class Main : MonoBehaviour
{
    public static Main instance;

    void Awake()
    {
        instance = this;
        StaticData.Instance = new StaticData();
        StaticData.Instance.Load();
        Profile.Load();
        UIManager.root = new GameObject("UI Root").transform;
        NGUITools.AddChild(UIManager.root.gameObject, Assets.Load("Prefabs/Gui/AwardTips") as GameObject);
        // The AudioSource is added before AudioManager because AudioManager's Awake looks it up on
        // the same object.
        gameObject.AddComponent<AudioSource>();
        gameObject.AddComponent<AudioManager>();
        gameObject.AddComponent<CoroutineUtil>();
    }
}

/* 
 * 跑协程用
 */
public class CoroutineUtil : MonoBehaviour
{
    public static CoroutineUtil Instance;

    void Awake()
    {
        Instance = this;
    }
}
