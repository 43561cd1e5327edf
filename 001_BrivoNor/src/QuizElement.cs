/*
 * Shows one quiz question and collects its answer. Initialize sets the localized label and
 * activates only the widget for the question's exact runtime type: a text field, an options
 * drawer, a mood wheel, or a scale shown either as a slider or as one toggle per whole value.
 * GetErrorMessage then checks the answer against that type's rule, and GetGivenAnswer returns the
 * answer as a string. Because the type checks compare exactly, a subclass of these question types
 * matches no branch.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using TranslationSupport;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class QuizElement : MonoBehaviour
{
    [Header("References")]
    [SerializeField]
    private TMP_Text _questionLabel;
    [SerializeField]
    private RectTransform _questionLabelRectTransform;

    [Header("Open Ended Question")]
    [SerializeField]
    private TMP_InputField _inputField;
    [SerializeField]
    private TMP_Text _inputFieldPlaceholder;

    [Header("Options Question")]
    [SerializeField]
    private QuizItemsDrawer _itemsDrawer;

    [Header("Moodwheel Question")]
    [SerializeField]
    private Moodwheel _moodwheel;

    [Header("Scale Question")]
    [SerializeField]
    private GameObject _scaleQuestionHolder;
    [SerializeField]
    private RectTransform _toggleOptionsHolder;
    [SerializeField]
    private ToggleGroup _toggleGroup;
    [SerializeField]
    private GameObject _toggleOptionPrefab;
    [SerializeField]
    private GameObject _sliderHolder;
    [SerializeField]
    private Slider _slider;
    [SerializeField]
    private TMP_Text _sliderValue;
    [SerializeField]
    private TMP_Text _leftSliderLabel;
    [SerializeField]
    private TMP_Text _rightSliderLabel;



    private BaseQuizQuestion _quizQuestion;

    /// <summary>
    /// Value-to-localization-key map from the slider question; when it is non-empty the scale is
    /// shown as toggles, and it also supplies their labels.
    /// </summary>
    private Dictionary<float, string> _sliderQuestionCustomValueLabels;
    /// <summary>
    /// Maps each spawned toggle to its scale value; rebuilt by CreateScaleToggleOptions.
    /// </summary>
    private Dictionary<Toggle, float> _toggleValues = new Dictionary<Toggle, float>();
    /// <summary>
    /// Set by any pointer-down or value change on the slider; GetErrorMessage requires it, so an
    /// untouched midpoint doesn't count as an answer.
    /// </summary>
    private bool _sliderClicked;

    /// <summary>
    /// Removing and then adding keeps a single copy of each listener when Initialize runs again on
    /// the same element. The pointer-down hook is attached only if the slider has an EventTrigger
    /// with a PointerDown entry; otherwise only value changes mark it as touched.
    /// </summary>
    private void ConfigureSliderListeners()
    {
        _slider.onValueChanged.RemoveListener(OnSliderValueChanged);
        _slider.onValueChanged.AddListener(OnSliderValueChanged);

        EventTrigger eventTrigger = _slider.GetComponent<EventTrigger>();
        if (eventTrigger == null)
        {
            return;
        }

        EventTrigger.Entry pointerDownEntry = eventTrigger.triggers.Find(entry => entry.eventID == EventTriggerType.PointerDown);
        if (pointerDownEntry == null)
        {
            return;
        }

        pointerDownEntry.callback.RemoveListener(OnSliderClicked);
        pointerDownEntry.callback.AddListener(OnSliderClicked);

        LockedCursorSlider cursorLocker = _slider.GetComponent<LockedCursorSlider>();
        if (cursorLocker != null)
        {
            pointerDownEntry.callback.RemoveListener(cursorLocker.OnSelect);
            pointerDownEntry.callback.AddListener(cursorLocker.OnSelect);
        }
    }
    public void Initialize(BaseQuizQuestion quizQuestion, int index, int outOf, string postfix = "", bool resetQuestionPosition = false)
    {
        _quizQuestion = quizQuestion;

        if (resetQuestionPosition)
        {
            _questionLabelRectTransform.anchoredPosition = new Vector2(_questionLabelRectTransform.anchoredPosition.x, 0);
        }

        LocalizedMessage questionText = new LocalizedMessage(quizQuestion.QuestionKey);
        // Numbering is added only for sets of several questions; e.g. index 2 with outOf 5 wraps
        // the message in quiz.numbered_question with 2 and 5, while outOf 1 leaves it plain.
        if (outOf > 1)
        {
            questionText = new LocalizedMessage("quiz.numbered_question", index, outOf, questionText);
        }

        // postfix wraps the possibly numbered message once more in quiz.previous_answer.
        if (!string.IsNullOrEmpty(postfix))
        {
            questionText = new LocalizedMessage("quiz.previous_answer", questionText, postfix);
        }

        _questionLabel.SetLocalized(questionText);

        // Each widget is shown only for its own class and hidden otherwise, so reusing the element
        // for a new question clears the previous question's view.
        bool isOpenEndedQuestion = _quizQuestion.GetType() == typeof(OpenEndedQuizQuestion);
        _inputField.gameObject.SetActive(isOpenEndedQuestion);
        if (isOpenEndedQuestion)
        {
            _inputField.characterLimit = ((OpenEndedQuizQuestion)quizQuestion).CharactersLimit;
            _inputFieldPlaceholder.SetLocalized("answer_placeholder");
            // Cleared so an earlier question's text isn't kept as this answer.
            _inputField.text = "";
        }

        bool isOptionsQuestion = _quizQuestion.GetType() == typeof(OptionsQuizQuestion);
        _itemsDrawer.gameObject.SetActive(isOptionsQuestion);
        if (isOptionsQuestion)
        {
            _itemsDrawer.LoadItems(((OptionsQuizQuestion)quizQuestion).Options, ((OptionsQuizQuestion)quizQuestion).OptionKeys);
        }

        bool isMoodwheelQuestion = _quizQuestion.GetType() == typeof(MoodwheelQuizQuestion);
        _moodwheel.gameObject.SetActive(isMoodwheelQuestion);
        if (isMoodwheelQuestion)
        {
            _moodwheel.SpawnButtons();
        }

        bool isScaleQuestion = _quizQuestion.GetType() == typeof(SliderQuizQuestion);
        _scaleQuestionHolder.SetActive(isScaleQuestion);
        if (isScaleQuestion)
        {
            SliderQuizQuestion scaleQuestion = (SliderQuizQuestion)quizQuestion;
            // A null label map gives an empty dictionary, which selects the slider.
            _sliderQuestionCustomValueLabels = scaleQuestion.CustomValueLabelKeys?.ToDictionary() ?? new Dictionary<float, string>();

            // Any custom label switches the whole scale to toggles, one per whole number in the
            // interval, including values without a label.
            bool useToggleOptions = _sliderQuestionCustomValueLabels.Count > 0;

            _toggleOptionsHolder.gameObject.SetActive(useToggleOptions);
            _sliderHolder.SetActive(!useToggleOptions);

            if (useToggleOptions)
            {
                CreateScaleToggleOptions(scaleQuestion);
            }
            else
            {
                InitializeSlider(scaleQuestion);
            }

            // Whether a label shows is decided by LabelLeft, but the shown text comes from
            // LabelLeftKey; an empty LabelLeft blanks the label whatever the key holds.
            if (string.IsNullOrEmpty(scaleQuestion.LabelLeft))
            {
                _leftSliderLabel.SetUnlocalized("");
            }
            else
            {
                _leftSliderLabel.SetLocalized(scaleQuestion.LabelLeftKey);
            }

            if (string.IsNullOrEmpty(scaleQuestion.LabelRight))
            {
                _rightSliderLabel.SetUnlocalized("");
            }
            else
            {
                _rightSliderLabel.SetLocalized(scaleQuestion.LabelRightKey);
            }
        }
    }

    private void InitializeSlider(SliderQuizQuestion scaleQuestion)
    {
        ConfigureSliderListeners();
        _slider.wholeNumbers = scaleQuestion.UseWholeNumbers;
        _slider.minValue = scaleQuestion.Interval.x;
        _slider.maxValue = scaleQuestion.Interval.y;
        // Cleared after the range is set, whose clamp of the value raises a change event.
        _sliderClicked = false;
        // Starts at the midpoint without firing onValueChanged, so _sliderClicked stays false;
        // e.g. interval (1, 10) gives 5.5, which the slider rounds to 6 when UseWholeNumbers is
        // set, and the label shows the value read back.
        _slider.SetValueWithoutNotify((_slider.minValue + _slider.maxValue) * 0.5f);
        UpdateSliderValueLabel(_slider.value);
    }

    /// <summary>
    /// Returns the value of the first toggle found on; the group lets at most one be on, and null
    /// means none is.
    /// </summary>
    private float? GetActiveToggleValue()
    {
        foreach (KeyValuePair<Toggle, float> toggleValue in _toggleValues)
        {
            if (toggleValue.Key.isOn)
            {
                return toggleValue.Value;
            }
        }

        return null;
    }

    private void CreateScaleToggleOptions(SliderQuizQuestion scaleQuestion)
    {
        // Old toggles leave the map and are switched off before their deferred destruction, so
        // they can't be read as this question's answer.
        _toggleValues.Clear();
        _toggleGroup.SetAllTogglesOff(false);
        for (int i = _toggleOptionsHolder.childCount - 1; i >= 0; i--)
        {
            Destroy(_toggleOptionsHolder.GetChild(i).gameObject);
        }

        // Only whole numbers inside the interval become options; e.g. (0.5, 4.2) gives 1 to 4,
        // four toggles, and a reversed interval gives none.
        int minValue = Mathf.CeilToInt(scaleQuestion.Interval.x);
        int maxValue = Mathf.FloorToInt(scaleQuestion.Interval.y);
        int numberOfOptions = Mathf.Max(0, maxValue - minValue + 1);

        for (int i = 0; i < numberOfOptions; i++)
        {
            float optionValue = minValue + i;
            GameObject toggleObject = Instantiate(_toggleOptionPrefab, _toggleOptionsHolder);
            toggleObject.name = $"Scale Option {optionValue}";

            RectTransform toggleRectTransform = toggleObject.GetComponent<RectTransform>();
            toggleRectTransform.localScale = Vector3.one;
            toggleRectTransform.sizeDelta = new Vector2(300f, 50f);

            BoxCollider collider = toggleObject.GetComponent<BoxCollider>();
            if (collider != null)
            {
                collider.size = new Vector3(280f, 50f, collider.size.z);
            }

            Toggle toggle = toggleObject.GetComponent<Toggle>();
            toggle.group = _toggleGroup;
            toggle.interactable = true;
            toggle.SetIsOnWithoutNotify(false);
            SetScaleOptionLabel(toggleObject.GetComponentInChildren<TMP_Text>(), optionValue);
            _toggleValues.Add(toggle, optionValue);
            // Once a toggle turns on, the group stops allowing all off, so the choice can be
            // changed but not cleared.
            toggle.onValueChanged.AddListener((isOn) => { if (isOn) { _toggleGroup.allowSwitchOff = false; } });
        }
    }

    private void SetScaleOptionLabel(TMP_Text text, float value)
    {
        // Keys must match the float value exactly, and options are whole numbers, so a key such as
        // 2.5 never applies; an unlabelled value shows its number, e.g. "3".
        if (_sliderQuestionCustomValueLabels != null && _sliderQuestionCustomValueLabels.TryGetValue(value, out string customLabel))
        {
            text.SetLocalized(customLabel);
            return;
        }

        text.SetUnlocalized(value.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Pointer-down marks the slider as touched even if the value doesn't move, e.g. a click on the
    /// handle at the midpoint.
    /// </summary>
    public void OnSliderClicked(BaseEventData eventData)
    {
        _sliderClicked = true;
        UpdateSliderValueLabel(_slider.value);
    }

    public void OnSliderValueChanged(float value)
    {
        _sliderClicked = true;
        UpdateSliderValueLabel(value);
    }

    private void UpdateSliderValueLabel(float value)
    {
        _sliderValue.text = value.ToString(CultureInfo.InvariantCulture);
    }

    public string GetErrorText()
    {
        // An empty string means the current answer passes.
        return GetErrorMessage()?.Render() ?? string.Empty;
    }

    /// <summary>
    /// Returns null when the answer passes, or when the question type matches no branch; otherwise
    /// returns a localized message naming the rule it breaks.
    /// </summary>
    public LocalizedMessage GetErrorMessage()
    {
        if (_quizQuestion.GetType() == typeof(OpenEndedQuizQuestion))
        {
            if (!string.IsNullOrEmpty(_inputField.text))
            {
                return null;
            }

            return new LocalizedMessage("you_must_answer_this_question");
        }
        else if (_quizQuestion.GetType() == typeof(OptionsQuizQuestion))
        {
            var optionsQuestion = (OptionsQuizQuestion)_quizQuestion;
            // With MinimumSelectedOptions at -1 or 0, every selection passes, an empty one
            // included.
            if (_itemsDrawer.GetNumberOfCheckedItems() >= optionsQuestion.MinimumSelectedOptions)
            {
                return null;
            }

            return new LocalizedMessage("quiz.select_minimum_options", optionsQuestion.MinimumSelectedOptions);
        }
        else if (_quizQuestion.GetType() == typeof(MoodwheelQuizQuestion))
        {
            if (!string.IsNullOrEmpty(_moodwheel.GetEmotionsString()))
            {
                return null;
            }

            return new LocalizedMessage("you_must_select_at_least_one_emotion");
        }
        else if (_quizQuestion.GetType() == typeof(SliderQuizQuestion))
        {
            // An active toggle holder marks toggle mode, as set in Initialize.
            if (_toggleOptionsHolder.gameObject.activeSelf)
            {
                return GetActiveToggleValue().HasValue ? null : new LocalizedMessage("quiz.select_one_option");
            }

            if (_sliderClicked)
            {
                return null;
            }

            return new LocalizedMessage("you_must_adjust_the_slider");
        }

        return null;
    }

    public string GetQuestionId()
    {
        return _quizQuestion.QuestionId;
    }

    public string GetQuestion()
    {
        return _quizQuestion.Question;
    }

    public string GetGivenAnswer()
    {
        if (_quizQuestion.GetType() == typeof(OpenEndedQuizQuestion))
        {
            return _inputField.text;
        }
        else if (_quizQuestion.GetType() == typeof(OptionsQuizQuestion))
        {
            return _itemsDrawer.GetAllCheckedItems();
        }
        else if (_quizQuestion.GetType() == typeof(MoodwheelQuizQuestion))
        {
            return _moodwheel.GetEmotionsString();
        }
        else if (_quizQuestion.GetType() == typeof(SliderQuizQuestion))
        {
            // A slider answer is its raw value in invariant culture, e.g. "5.5" or "6"; a toggle
            // answer is the chosen value, or empty when none is on.
            if (!_toggleOptionsHolder.gameObject.activeSelf)
            {
                return _slider.value.ToString(CultureInfo.InvariantCulture);
            }

            float? toggleValue = GetActiveToggleValue();
            return toggleValue.HasValue ? toggleValue.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
        }

        // An unmatched question type yields an empty answer.
        return "";
    }
}
