/*
 * Flies one of three reward flags from a start transform to just above an end transform, using
 * NGUI position, alpha and scale tweens. Awake finds the children RewardFlag0 to RewardFlag2 under
 * rootTra, so rootTra must be assigned before then, and queues their indices. ShowGetReward takes
 * the front index, works out both endpoints in rootTra's local space, sets all three durations and
 * plays the tweens. It then puts the index back at the end of the queue, so flags are used in
 * turn. Only the latest callback is kept, in finishfun, and FinishFun calls it when the position
 * tween ends.
 */
using System.Collections.Generic;
using UnityEngine;



public class UI_Effect : MonoBehaviour {
    Queue<int> EffectIndex;
    public TweenPosition[] TweenPos;
    public TweenAlpha[] Tweenalpha;
    public TweenScale[] Tweenscale;
	public GameDefine.OnDelegateEvent finishfun;
	public Transform rootTra;

    void Awake()
    {
        Init();
    }

    void Init()
    {
        int lenmax = 3;
        Tweenalpha = new TweenAlpha[lenmax];
        TweenPos = new TweenPosition[lenmax];
        Tweenscale = new TweenScale[lenmax];

        EffectIndex = new Queue<int>();

        for (int i = 0; i < lenmax; i++)
        {
            Transform itra = rootTra.Find("RewardFlag" + i.ToString());
            Tweenalpha[i] = itra.GetComponent<TweenAlpha>();
            TweenPos[i] = itra.GetComponent<TweenPosition>();
            Tweenscale[i] = itra.GetComponent<TweenScale>();
            EffectIndex.Enqueue(i);
        }
    }

	public void ShowGetReward(Transform starttra,Transform endtra,GameDefine.OnDelegateEvent backfun = null) 
	{
		int index = EffectIndex.Dequeue();
		TweenPosition localTweener = TweenPos[index];

		// Unity keeps the world position when a parent changes, so zeroing under endtra and then
		// moving back under rootTra turns endtra's origin into rootTra local coordinates.
		localTweener.transform.parent = endtra;
		localTweener.transform.localPosition = Vector3.zero;
        localTweener.transform.parent = rootTra;
        localTweener.to = localTweener.transform.localPosition + Vector3.up * 5;

        localTweener.transform.parent = starttra;
        localTweener.transform.localPosition = Vector3.zero;
        localTweener.transform.parent = rootTra;
        localTweener.from = localTweener.transform.localPosition;

		// Duration grows with distance and is capped: a distance of 200 gives 0.5 × 0.8 = 0.4
		// seconds, and 400 or more gives 0.8 seconds.
		float duration = Mathf.Clamp01(Vector3.Distance(localTweener.from,localTweener.to) / 400) * 0.8f;

		localTweener.duration = duration;
		Tweenalpha[index].duration = duration;
		Tweenscale[index].duration = duration;
		
		NGUITools.SetActive (localTweener.gameObject, true);
		Tweenalpha[index].PlayForwardFromBeginning ();
		localTweener.PlayForwardFromBeginning();
		Tweenscale[index].PlayForwardFromBeginning ();

        EffectIndex.Enqueue(index);
        
		finishfun = backfun;
		localTweener.SetOnFinished (FinishFun);
	}

    void FinishFun()
    {
		if (finishfun != null)
			finishfun ();
    }
    
    public void CloseEffect()
    {
        for (int i = 0; i < TweenPos.Length; i++)
        {
            NGUITools.SetActive(TweenPos[i].gameObject, false);
        }
    }
}
