// Replacement of RazorEngine's IEncodedString: text that a template writes as it is.
namespace RazorEngine.Text
{
    public interface IEncodedString
    {
        string ToEncodedString();
    }
}
