// Replacement of DOTween (DG.Tweening.Core): the behaviour on a hidden object that runs the tweens.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public class TweenDriver : MonoBehaviour
    {
        private static TweenDriver instance;

        private readonly List<Tweener> tweens = new List<Tweener>();

        // Made on first use; when its object has been destroyed (a reset of the scene), a new one
        // is made and the tweens of the old one are dropped with it.
        internal static void Add(Tweener tween)
        {
            if (instance == null)
            {
                GameObject holder = new GameObject("[DOTween]");
                instance = holder.AddComponent<TweenDriver>();
            }
            instance.tweens.Add(tween);
        }

        void Update()
        {
            // Callbacks may start or kill tweens, so walk a copy; new tweens begin next frame.
            Tweener[] running = tweens.ToArray();
            foreach (Tweener tween in running)
            {
                tween.Advance(Time.deltaTime);
            }
            tweens.RemoveAll(t => t.Finished);
        }
    }
}
