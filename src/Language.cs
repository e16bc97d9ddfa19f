/// <summary>
/// Names twelve languages; members take integers zero through eleven in declaration order, so
/// reordering or inserting changes their values.
/// </summary>
public enum Language
{
    EnglishMaster,
    French,
    German,
    Italian,
    Japanese,
    Korean,
    Polish,
    Russian,
    Spanish,
    EnglishFinal,
    Brazilian_Portuguese,
    Simplified_Chinese
}
