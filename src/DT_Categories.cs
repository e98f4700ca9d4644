namespace Welnetec.Droid
{
    /// <summary>
    /// A category as the category grid keeps it.
    /// </summary>
    public class DT_Categories
    {
        public DT_Categories(string CategoryID, string Name, string File)
        {
            this.CategoryID = CategoryID;
            this.Name = Name;
            this.File = File;
        }

        public string CategoryID { get; set; }
        public string Name { get; set; }
        public string File { get; set; }
    }
}
