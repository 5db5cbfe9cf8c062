// Replacement of RazorEngine's TemplateBase<T>, the base class of a template with a model of type T.
namespace RazorEngine.Templating
{
    public abstract class TemplateBase<T>
    {
    }
}
