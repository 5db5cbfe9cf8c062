// Replacement of RazorEngine's RawString: the raw text, written unencoded.
namespace RazorEngine.Text
{
    public class RawString : IEncodedString
    {
        private readonly string m_strValue;

        public RawString(string strValue)
        {
            this.m_strValue = strValue;
        }

        public string ToEncodedString()
        {
            return this.m_strValue ?? string.Empty;
        }

        public override string ToString()
        {
            return this.ToEncodedString();
        }
    }
}
