/// <summary>
/// Clé d'une information de style ou de donnée d'un menu : son nom est la clé lue dans styles.json ou data.json.
/// </summary>
public abstract class InfosEnum
{
    public enum InfosType
    {
        Color,
        Image,
        Integer,
        Float,
        String,
        Vector2,
        Vector3,
        Vector4,
        Node,
        StringArray,
        ImageArray
    }

    public enum EnumerationType
    {
        Style,
        Data
    }

    public enum MenuType
    {
        Main,
        Template,
        Breadcrumb,
        Popup,
        Module
    }

    public string Value { get; private set; }

    protected InfosEnum(string pName, InfosType pType, string pDescription, InfosEnum pParent = null)
    {
        Value = pName;
    }

    public abstract EnumerationType GetEnumType();
    public abstract string GetRefClassName();
    public abstract MenuType GetMenuType();
}
