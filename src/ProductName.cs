/// <summary>
/// Names of the products; each member's ToString gives its text, for example get_answers.
/// </summary>
public enum ProductName
{
    get_answers,
    remove_ad,
}
