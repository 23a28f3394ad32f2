using System.Text.RegularExpressions;

namespace TEMPerV21
{
    /// <summary>
    /// Syntax check of e-mail addresses: a local part, an @ and a domain of two or more labels.
    /// </summary>
    public class EmailAddressValidator
    {
        private static readonly Regex Address = new Regex(@"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~.-]+@[A-Za-z0-9-]+(\.[A-Za-z0-9-]+)+$");

        public static bool IsValidAddress(string address)
        {
            return address != null && Address.IsMatch(address);
        }

        public bool CheckAddress(string address)
        {
            return IsValidAddress(address);
        }
    }
}
