// Stands in for the tween plug-ins: DG.Tweening.DOTweenAnimation (records whether it plays; nothing moves) and
// LeanTween.scale (moves the scale frame by frame, driven by a hidden runner kept across scene loads).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public bool isPlaying { get; private set; }

        public void DOPlay() { isPlaying = true; }
        public void DOPause() { isPlaying = false; }
    }
}

public enum LeanTweenType { linear }

public class LTDescr
{
    internal GameObject target;
    internal Vector3 from, to;
    internal float time, elapsed;
    internal Action onComplete;

    public LTDescr setEase(LeanTweenType easeType) { return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween _runner;
    readonly List<LTDescr> _tweens = new List<LTDescr>();

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        if (!_runner)
        {
            _runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
            DontDestroyOnLoad(_runner.gameObject);
        }
        var tween = new LTDescr { target = gameObject, from = gameObject.transform.localScale, to = to, time = time };
        _runner._tweens.Add(tween);
        return tween;
    }

    // Each frame: every tween moves on by the frame's time; one that reaches its end completes and is dropped.
    void Update()
    {
        foreach (var tween in _tweens.ToArray())
        {
            if (!tween.target) { _tweens.Remove(tween); continue; }
            tween.elapsed += Time.deltaTime;
            tween.target.transform.localScale = Vector3.Lerp(tween.from, tween.to, tween.time > 0 ? tween.elapsed / tween.time : 1f);
            if (tween.elapsed < tween.time) continue;
            _tweens.Remove(tween);
            if (tween.onComplete != null) tween.onComplete();
        }
    }
}
