/*
 * Plain data holder with two string properties, both null until assigned.
 */
namespace VALLAREX.Windows.Forms
{
    public class Codici

    {
        public string codmnm { get; set; }
        public string tipo_persona { get; set; }
    }
}
