using System.Text;
using TranslationSupport;
using UnityEngine;

namespace Chat
{
    /// <summary>
    /// Turns the three quiz bundles of a level into the human readable result block that is sent to the coach.
    /// </summary>
    public static class QuizReportCalculator
    {
        /// <summary>
        /// Renders one sentence per bundle, separated by newlines. Only bundles whose answers are all present are
        /// included. Returns an empty string when none are.
        /// </summary>
        public static string Build(QuizQuestionsBundle wellBeing, QuizQuestionsBundle mentalHealth,
            QuizQuestionsBundle resilience)
        {
            var builder = new StringBuilder();

            AppendLine(builder, "report.wellbeing", WellBeingResultKey(wellBeing));
            AppendLine(builder, "report.mental_health", MentalHealthResultKey(mentalHealth));
            AppendLine(builder, "report.resilience", ResilienceResultKey(resilience));

            return builder.ToString().Trim();
        }

        // The result is a nested message inside the sentence, rendered together.
        private static void AppendLine(StringBuilder builder, string sentenceKey, string resultKey)
        {
            if (resultKey == null) return;

            builder.AppendLine(
                new LocalizedMessage(sentenceKey, new LocalizedMessage(resultKey)).Render());
        }

        private static string WellBeingResultKey(QuizQuestionsBundle bundle)
        {
            int total = Total(bundle, "Well-Being");
            if (total < 0) return null;

            // Example: a total of 13 gives 52, which is at least 50 and so above average.
            if (total * 4 >= 50) return "report.above_average";
            return "report.below_average";
        }

        private static string MentalHealthResultKey(QuizQuestionsBundle bundle)
        {
            int total = Total(bundle, "Mental-Health");
            if (total < 0) return null;

            // Bands are inclusive: 0-1 low, 2-4 moderate, 5-6 high, 7 and above very high.
            if (total <= 1) return "report.low";
            if (total <= 4) return "report.moderate";
            if (total <= 6) return "report.high";
            return "report.very_high";
        }

        private static string ResilienceResultKey(QuizQuestionsBundle bundle)
        {
            int total = Total(bundle, "Resilience");
            if (total < 0) return null;

            if (total >= 4) return "report.above_average";
            return "report.below_average";
        }

        // Sums the latest stored answers of the bundle's questions; -1 when any is missing or not a number.
        private static int Total(QuizQuestionsBundle bundle, string questionPrefix)
        {
            if (bundle == null || bundle.Questions == null || BackendManager.Instance == null) return -1;

            int total = 0;
            // Question ids are 1-based, as in "Resilience 1.1" up to the bundle's length.
            for (int i = 1; i <= bundle.Questions.Length; i++)
            {
                // One missing or non-numeric answer drops the whole bundle from the report rather
                // than giving a partial total.
                if (!int.TryParse(BackendManager.Instance.GetLatestResponseForQuizWithId($"{questionPrefix} 1.{i}"), out int stored))
                    return -1;

                total += stored;
            }

            return total;
        }
    }
}
