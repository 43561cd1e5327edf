// Stand-in for Unity's Canvas and CanvasGroup (UI module): called members only, nothing is drawn.
using System;

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2,
    }

    /// <summary>A root canvas in screen space is sized to the screen divided by its scale factor.</summary>
    public sealed class Canvas : Behaviour
    {
        [SerializeField] private RenderMode _renderMode;
        [SerializeField] private float _scaleFactor = 1f;

        public RenderMode renderMode
        {
            get => _renderMode;
            set => _renderMode = value;
        }

        public float scaleFactor
        {
            get => _scaleFactor;
            set => _scaleFactor = value;
        }

        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;

        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    Canvas canvas = t.GetComponent<Canvas>();
                    if (canvas != null)
                    {
                        root = canvas;
                    }
                }
                return root;
            }
        }

        /// <summary>Unity recomputes layouts and meshes here; the stand-in has neither layout groups nor meshes.</summary>
        public static void ForceUpdateCanvases() { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float _alpha = 1f;
        [SerializeField] private bool _interactable = true;
        [SerializeField] private bool _blocksRaycasts = true;
        [SerializeField] private bool _ignoreParentGroups;

        public float alpha
        {
            get => _alpha;
            set => _alpha = value;
        }

        public bool interactable
        {
            get => _interactable;
            set => _interactable = value;
        }

        public bool blocksRaycasts
        {
            get => _blocksRaycasts;
            set => _blocksRaycasts = value;
        }

        public bool ignoreParentGroups
        {
            get => _ignoreParentGroups;
            set => _ignoreParentGroups = value;
        }
    }

    /// <summary>What the enabled canvases and canvas groups from an object up to the root allow.</summary>
    internal static class UIChain
    {
        /// <summary>
        /// Any disabled canvas on this object or an ancestor makes this false, even when a nearer
        /// canvas is enabled.
        /// </summary>
        public static bool CanvasesEnabled(Transform from)
        {
            for (Transform t = from; t != null; t = t.parent)
            {
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null && !canvas.enabled)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Every enabled group up to one that ignores its parents must allow it.</summary>
        public static bool GroupsAllow(Transform from, Func<CanvasGroup, bool> allows)
        {
            for (Transform t = from; t != null; t = t.parent)
            {
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (!group.enabled)
                    {
                        continue;
                    }
                    if (!allows(group))
                    {
                        return false;
                    }
                    if (group.ignoreParentGroups)
                    {
                        return true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Multiplies the alphas of enabled groups from this object upward and stops after the
        /// first group that ignores its parents: groups of 0.5 here and 0.4 on the parent give 0.2,
        /// and a disabled group counts as 1.
        /// </summary>
        public static float GroupAlpha(Transform from)
        {
            float alpha = 1f;
            for (Transform t = from; t != null; t = t.parent)
            {
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled)
                    {
                        alpha *= group.alpha;
                        if (group.ignoreParentGroups)
                        {
                            return alpha;
                        }
                    }
                }
            }
            return alpha;
        }
    }
}
