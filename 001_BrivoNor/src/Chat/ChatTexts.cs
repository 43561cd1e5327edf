using UnityEngine;

namespace Chat
{
    /// <summary>
    /// Everything the panel says to the player itself: the opening request for a reply, the line shown when the
    /// service is unavailable, and the generic error.
    /// </summary>
    [System.Serializable]
    public class ChatTexts
    {
        [SerializeField] private LocalizedText _opening = new LocalizedText();
        [SerializeField] private LocalizedText _unavailable = new LocalizedText();
        [SerializeField] private LocalizedText _error = new LocalizedText();

        /// <summary>
        /// A null field, as from an older serialized asset, reads as empty rather than throwing.
        /// </summary>
        public string Opening => _opening != null ? _opening.Resolve() : string.Empty;
        public string Unavailable => _unavailable != null ? _unavailable.Resolve() : string.Empty;
        public string Error => _error != null ? _error.Resolve() : string.Empty;
    }
}
