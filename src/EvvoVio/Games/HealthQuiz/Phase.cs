namespace EvvoVio.Games.HealthQuiz
{
    /// <summary>
    /// The screens of a quiz round. QuizManager.phases is indexed by these values, so the order
    /// here must match that list.
    /// </summary>
    public enum Phase
    {
        INTRO,
        QUESTION,
        CORRECT,
        WRONG,
        END
    }
}
