/// <summary>
/// Kind of a QuizQuestion. Only multiple choice exists: the question offers its possibleAnswers.
/// </summary>
public enum QuestionType
{
    MULTIPLE_CHOICE
}
