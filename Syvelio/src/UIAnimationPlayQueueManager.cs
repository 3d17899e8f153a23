/*
 * Holds a first-in, first-out queue of ObtainConsume entries that callers add through
 * PushobtainConsumeAnimation; nothing here takes them out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Syvelio.Common;


public class UIAnimationPlayQueueManager : TSingleton<UIAnimationPlayQueueManager>
{
	public Queue<ObtainConsume> ObtainConsumeQueue = new Queue<ObtainConsume>();
    public float nextObtainConsumeTime = 0.3f;

	public void PushobtainConsumeAnimation(ObtainConsume obt)
	{
		ObtainConsumeQueue.Enqueue(obt);
	}
}
