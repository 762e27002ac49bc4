/// <summary>
/// Ajax methods shared by the pages (registered by them with Utility.RegisterTypeForAjax)
/// </summary>
public class AjaxGeneral
{
}
