// Part of the player: builds the game's prefabs, scenes and data assets in code, in place of the Unity editor's; blank art.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Video;

namespace Player.Scenes
{
    /// <summary>
    /// The intro: IntroManager plays the video its IntroArguments name (blank clips of a few seconds with subtitles),
    /// after the headphones popup on a level's first intro, with timed events, images and the background slideshow;
    /// then the daily challenge on the calendar panel, and the next scene.
    /// </summary>
    internal static class IntroScene
    {
        public const string Name = "Intro";
        private const float ClipSeconds = 4f;

        /// <summary>A LevelScene that plays the named intro ({avatar} and {gameMode} are filled in by IntroManager).</summary>
        public static LevelScene Scene(string introName)
        {
            var scene = new LevelScene(Content.Tag(Name));
            scene.Arguments.Add(Ui.Set(ScriptableObject.CreateInstance<IntroArguments>(), ("_introName", introName)));
            return scene;
        }

        public static void Build()
        {
            var canvas = Ui.Canvas();
            Ui.Pause(canvas);
            var quiz = QuizScene.Manager(canvas, true);
            var screen = new GameObject("VideoScreen");
            var renderer = screen.AddComponent<MeshRenderer>();
            var video = screen.AddComponent<VideoPlayer>();
            video.playOnAwake = false;
            var images = Ui.Obj("Images", canvas).transform;
            var subtitle = Ui.Text(canvas, "Subtitle");
            var intro = Ui.Add<IntroManager>("IntroManager");
            var skip = Ui.Button(canvas, "Skip", "Skip", intro.SkipIntro);
            skip.gameObject.SetActive(false);

            var popup = Ui.Add<Canvas>("HeadphonesPopup", canvas);
            Ui.Text(popup.transform, "HeadphonesText", "Put on your headphones for the best experience.");
            var headphones = Ui.Set(popup.gameObject.AddComponent<HeadphonesPopup>(), ("_button", Ui.Pressable(popup.transform, "Ready", "I'm ready")),
                ("_canvasGroup", popup.gameObject.AddComponent<CanvasGroup>()));

            Ui.Set(intro, ("_imagesHolder", images), ("_videoRenderer", renderer), ("_videoPlayer", video), ("_skipButton", skip.gameObject),
                ("_imagePrefab", ImagePrefab()), ("_quizManager", quiz), ("_subtitleText", subtitle), ("_videoDatabase", Database()),
                ("videos", Videos()), ("_enableSkippingVideoAfter", 1f), ("_headphonesPopup", headphones), ("_calendarPanel", Calendar(canvas)));
            Ui.Set(Ui.Add<VideoEventsManager>("VideoEvents"), ("_introManager", intro), ("_videoPlayer", video), ("_eventsBundles", Events(intro)));
            Background(intro);
            Ui.Sounds("click");
            Ui.Fade(canvas);
        }

        /// <summary>The intros the LevelData name: "Selector", each level's per avatar and game mode, and "Optimista".</summary>
        private static Array Videos()
        {
            var type = typeof(IntroManager).GetNestedType("IntroVideo", BindingFlags.NonPublic);
            object Entry(string name, ELevelCode level, string videoKey, string challengeKey) => Ui.Set(Activator.CreateInstance(type),
                ("associatedName", name), ("levelCode", level), ("subLevelCode", level == ELevelCode.None ? ESubLevelCode.None : ESubLevelCode.SubLevel1),
                ("videoKey", videoKey), ("challengeKey", challengeKey), ("material", new Material(Shader.Find("Unlit/Video"))), ("scale", Vector3.one));

            var entries = new List<object> { Entry("Selector", ELevelCode.None, "selector", ""), Entry("Optimista", ELevelCode.None, "optimista", "") };
            for (int i = 1; i <= 4; i++)
            {
                foreach (var avatar in new[] { "Adult", "Young" })
                {
                    foreach (var mode in new[] { "Full", "Trial" })
                    {
                        entries.Add(Entry($"Level{i}-{avatar}-{mode}", (ELevelCode)i, $"level{i}_{avatar.ToLower()}", $"challenge.level{i}"));
                    }
                }
            }
            var videos = Array.CreateInstance(type, entries.Count);
            for (int i = 0; i < entries.Count; i++) videos.SetValue(entries[i], i);
            return videos;
        }

        /// <summary>Blank clips of a few seconds; a level's two avatar videos share its subtitles.</summary>
        private static VideoDatabase Database()
        {
            var keys = new[] { "selector", "optimista" }.Concat(Enumerable.Range(1, 4).SelectMany(i => new[] { $"level{i}_adult", $"level{i}_young" }));
            var entries = keys.Select(key => Ui.Set(new VideoDatabase.Entry(), ("_key", key), ("_clip", new VideoClip { name = key, length = ClipSeconds }),
                ("_subtitleLocalizationKey", "subtitles." + key.Split('_')[0]))).ToList();
            return Ui.Set(ScriptableObject.CreateInstance<VideoDatabase>(), ("_videos", entries));
        }

        /// <summary>The Selector intro shows the logo a second in; the Optimista one holds the video a second.</summary>
        private static List<VideoEventsManager.EventsBundle> Events(IntroManager intro)
        {
            VideoEventsManager.TimeEvent At(string time, Action<UnityEngine.Events.UnityEvent> wire)
            {
                var timed = Ui.Set(new VideoEventsManager.TimeEvent { unityEvent = new UnityEngine.Events.UnityEvent() }, ("startTimeString", time));
                wire(timed.unityEvent);
                return timed;
            }

            var logo = Ui.Set(ScriptableObject.CreateInstance<IntroImageObject>(), ("_sprite", new Sprite { name = "Rethink Life logo" }),
                ("_duration", 1.5f), ("_scale", Vector3.one));
            return new List<VideoEventsManager.EventsBundle>
            {
                new VideoEventsManager.EventsBundle { AssociatedName = "Selector", AssociatedEvents = new List<VideoEventsManager.TimeEvent>
                    { At("00:01", e => e.AddPersistentListener(intro.DisplayImage, logo)) } },
                new VideoEventsManager.EventsBundle { AssociatedName = "Optimista", AssociatedEvents = new List<VideoEventsManager.TimeEvent>
                    { At("00:01", e => e.AddPersistentListener(intro.PauseVideo, 1f)) } },
            };
        }

        /// <summary>DisplayImage's prefab: an image that fades in, stays for the asset's duration, fades out and goes.</summary>
        private static GameObject ImagePrefab()
        {
            return EngineHost.CreateAsset(() =>
            {
                var image = Ui.Image(null, "IntroImage");
                Ui.Set(image.gameObject.AddComponent<SimpleObjectAnimation>(), ("animationType", SimpleObjectAnimation.AnimationType.Alpha),
                    ("startAnimation", AnimationCurve.Linear(0f, 0f, 0.25f, 1f)), ("endAnimation", AnimationCurve.Linear(0f, 1f, 0.25f, 0f)));
                return image.gameObject;
            });
        }

        /// <summary>The daily challenge with the add-to-calendar and close buttons, on a PanelBase canvas.</summary>
        private static CalendarPanel Calendar(Transform canvas)
        {
            var panel = Ui.Add<Canvas>("CalendarPanel", canvas).transform;
            var dim = Ui.Image(panel, "Dim");
            var content = Ui.Obj("Content", panel).transform;
            Ui.Text(content, "Title", "Today's challenge");
            var challenge = Ui.Text(content, "Challenge");
            var add = Ui.Pressable(content, "AddToCalendar", "Add to calendar");
            var close = Ui.Pressable(content, "Close", "Close");
            var panelBase = Ui.Set(panel.gameObject.AddComponent<PanelBase>(), ("_blackPanel", (RectTransform)dim.transform), ("_contentPanel", (RectTransform)content));
            return Ui.Set(panel.gameObject.AddComponent<CalendarPanel>(), ("_panelBase", panelBase), ("_closeButton", close),
                ("_addEventButton", add), ("_challengeText", challenge));
        }

        /// <summary>Two slideshows of three backgrounds each: Retman's, and Optimista's for her intro.</summary>
        private static void Background(IntroManager intro)
        {
            Transform Holder(string name, Transform parent)
            {
                var holder = new GameObject(name).transform;
                holder.SetParent(parent, false);
                for (int i = 1; i <= 3; i++) new GameObject($"{name} background {i}", typeof(SpriteRenderer)).transform.SetParent(holder, false);
                return holder;
            }

            var background = new GameObject("Background").transform;
            Ui.Set(background.gameObject.AddComponent<BackgroundAnimator>(), ("backgroundChangeCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f)),
                ("backgroundChangeDelay", 1.5f), ("introManager", intro), ("retmanHolder", Holder("Retman", background)),
                ("optimistaHolder", Holder("Optimista", background)));
        }
    }
}
