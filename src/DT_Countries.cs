using System.Xml.Serialization;

namespace Welnetec.Droid
{
    /// <summary>
    /// A country as the screens keep it in their lists; the web service's DT.DT_Countries extends it.
    /// </summary>
    [XmlType("Country")]
    public class DT_Countries
    {
        public string CountryID { get; set; }
        public string Name { get; set; }
        public string NationalityName { get; set; }
        public string CountryCode { get; set; }
        public string CountryISO { get; set; }
    }
}
