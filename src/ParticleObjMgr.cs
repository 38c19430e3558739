/*
 * Instantiates effects from a prefab path through the shared ParticleObjMgr, which returns the
 * prefab's ParticlesCtrl with autoDestroy set. AddToUI parents the effect and centers it. Play
 * waits out delay plus duration in a coroutine, then destroys the object only when autoDestroy is
 * set.
 */
using System.Collections;
using UnityEngine;

/* 
 * 特效：从 prefab 创建，挂到 UI 上播放，autoDestroy 时播完销毁
 */
public class ParticleObjMgr
{
    public static ParticleObjMgr Instance = new ParticleObjMgr();

    public ParticlesCtrl CreateParticleCtrl(string path, bool autoDestroy)
    {
        GameObject go = Object.Instantiate(Assets.Load(path)) as GameObject;
        ParticlesCtrl ctrl = go.GetComponent<ParticlesCtrl>();
        ctrl.autoDestroy = autoDestroy;
        return ctrl;
    }
}

public class ParticlesCtrl : MonoBehaviour
{
    public bool autoDestroy;
    public float duration = 1f;

    public void AddToUI(Transform parent)
    {
        transform.parent = parent;
        transform.localPosition = Vector3.zero;
    }

    public void Play(float delay)
    {
        StartCoroutine(PlayRoutine(delay));
    }

    IEnumerator PlayRoutine(float delay)
    {
        // Example: delay 0.5 with the default duration 1 destroys the effect 1.5 s after Play.
        yield return new WaitForSeconds(delay + duration);
        if (autoDestroy)
            Destroy(gameObject);
    }
}
