/*
 * Holds one quiz answer with its question, time and client details, serialized as JSON for
 * collection uploads.
 */
using System;

public class FirebaseQuizResponseModel
{
    public string Platform { get; set; }
    public string ClientVersion { get; set; }
    public DateTime Time { get; set; }
    public string QuestionId { get; set; }
    public string Question { get; set; }
    public string Answer { get; set; }
}
