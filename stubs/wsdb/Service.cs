// Stands in for the app's web service: its operations, its in-memory data and the types it answers with.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Wsdb
{
    // One public method per operation; Server dispatches to them by name (all arguments are strings).
    public class Service
    {
        public readonly Data Data;
        readonly Random random = new Random();

        public Service(Data data) { Data = data; }

        public DT_Login Login(string Mobile, string Password, string CountryISO)
        {
            var c = Data.Countries.Find(x => Same(x.ISO, CountryISO));
            var p = c == null ? null : ByMobile(c.ID, Mobile);
            if (p == null) return new DT_Login { ReturnValue = "-1" };
            if (p.Password != Password) return new DT_Login { ReturnValue = "-2" };
            return new DT_Login { ReturnValue = "1", ProfileID = p.ID, LngID = p.LngID };
        }

        public DT_Countries[] GetCountries(string LngID)
        {
            return Data.Countries.Select(c => new DT_Countries { CountryID = c.ID, Name = c.Name(LngID), NationalityName = c.Nationality(LngID), CountryCode = c.Dial, CountryISO = c.ISO }).ToArray();
        }

        public DT_Cities[] GetCities(string CountryID, string LngID)
        {
            var c = Country(CountryID);
            return c == null ? new DT_Cities[0] : c.Cities.Select(x => new DT_Cities { CityID = x.ID, Name = x.Name(LngID) }).ToArray();
        }

        public DT_Categories[] GetCategories(string Top, string LngID, string ParentID)
        {
            if (ParentID == "") ParentID = "0";
            return Data.Categories.Where(x => x.Parent == ParentID).Take(int.Parse(Top))
                .Select(x => new DT_Categories { CategoryID = x.ID, Name = x.Name(LngID), File = x.File }).ToArray();
        }

        public DT_Items[] GetItems(string GroupID, string Top, string LngID)
        {
            return Data.Items.Where(x => x.Group == GroupID).Take(int.Parse(Top))
                .Select(x => new DT_Items { ItemID = x.ID, Title = LngID == "2" ? x.TitleAr : x.TitleEn, Details = LngID == "2" ? x.Ar : x.En }).ToArray();
        }

        public DT_Result Register(string FirstName, string LastName, string UserName, string Email, string CountryID, string NationalityID,
            string Birthday, string GenderID, string MobileCountryID, string MobileNo, string LngID, string Password)
        {
            if (UserName != "" && Data.Profiles.Exists(x => Same(x.UserName, UserName))) return Result(0, -1);
            if (Email.Trim() != "" && Data.Profiles.Exists(x => Same(x.Email, Email.Trim()))) return Result(0, -2);
            if (ByMobile(MobileCountryID, MobileNo) != null) return Result(0, -3);
            var p = new Profile
            {
                ID = NextID(Data.Profiles.Select(x => x.ID)), FirstName = FirstName, LastName = LastName, UserName = UserName, Email = Email.Trim(),
                CountryID = CountryID, NationalityID = NationalityID, Birthday = Date(Birthday), GenderID = GenderID,
                MobileCountryID = MobileCountryID, MobileNo = MobileNo, LngID = LngID, Password = Password, Activated = true
            };
            Data.Profiles.Add(p);
            return Result(1, int.Parse(p.ID));
        }

        public int ResetPassword(string LngID, string CountryISO, string MobileOrEmail)
        {
            var c = Data.Countries.Find(x => Same(x.ISO, CountryISO));
            var p = c == null ? null : ByMobile(c.ID, MobileOrEmail);
            int how = 1;
            if (p == null && MobileOrEmail.Trim() != "")
            {
                p = Data.Profiles.Find(x => Same(x.Email, MobileOrEmail.Trim()));
                how = 2;
            }
            if (p == null) return 0;
            p.Password = "Pw" + random.Next(100000, 1000000);
            string text = (LngID == "2" ? "كلمة المرور الجديدة: " : "Your new password: ") + p.Password;
            Console.WriteLine(how == 1 ? "SMS to +" + Country(p.MobileCountryID).Dial + " " + p.MobileNo + ": " + text : "Mail to " + p.Email + ": " + text);
            return how;
        }

        public bool CheckActivation(string ProfileID)
        {
            var p = Profile(ProfileID);
            return p != null && p.Activated;
        }

        public DT_Profiles[] GetLocation(string ProfileID)
        {
            var p = Profile(ProfileID);
            return p == null ? new DT_Profiles[0] : new[] { ToDT(p, p.LngID) };
        }

        public DT_Result UpdateLocation(string ProfileID, string Latitude, string Longitude)
        {
            return Change(ProfileID, p => { p.Latitude = Latitude; p.Longitude = Longitude; });
        }

        public DT_Result InsertAd(string LngID, string ProfileID, string CategoryID, string SubCategoryID, string AdName, string AdDesc)
        {
            if (Profile(ProfileID) == null) return Result(0, 0);
            var a = new Ad
            {
                ID = NextID(Data.Ads.Select(x => x.ID)), ProfileID = ProfileID, LngID = LngID, CategoryID = CategoryID,
                SubCategoryID = SubCategoryID, Name = AdName, Desc = AdDesc, Expiry = DateTime.Today.AddDays(30)
            };
            Data.Ads.Add(a);
            return Result(1, int.Parse(a.ID));
        }

        public DT_Result UpadeAd(string AdID, string CategoryID, string SubCategoryID, string AdName, string AdDesc)
        {
            var a = Data.Ads.Find(x => x.ID == AdID);
            if (a == null) return Result(0, 0);
            a.CategoryID = CategoryID; a.SubCategoryID = SubCategoryID; a.Name = AdName; a.Desc = AdDesc;
            return Result(1, int.Parse(a.ID));
        }

        public DT_Result RenewAd(string AdID, string Days)
        {
            var a = Data.Ads.Find(x => x.ID == AdID);
            if (a == null) return Result(0, 0);
            a.Expiry = a.Expiry.AddDays(int.Parse(Days));
            return Result(1, int.Parse(a.ID));
        }

        public DT_Ads[] GetProfileAds(string ProfileID, string LngID)
        {
            Func<string, string> cat = id => { var c = Data.Categories.Find(x => x.ID == id); return c == null ? "" : c.Name(LngID); };
            return Data.Ads.Where(x => x.ProfileID == ProfileID).Select(x => new DT_Ads
            {
                AdID = x.ID, CategoryID = x.CategoryID, CategoryName = cat(x.CategoryID), SubCategoryID = x.SubCategoryID,
                SubCategoryName = cat(x.SubCategoryID), AdName = x.Name, AdDesc = x.Desc, ExpiryDate = x.Expiry.ToString("yyyy-MM-dd")
            }).ToArray();
        }

        public DT_Result ChangePassword(string ProfileID, string CurrentPassword, string NewPassword)
        {
            var p = Profile(ProfileID);
            if (p == null || p.Password != CurrentPassword) return Result(0, 0);
            p.Password = NewPassword;
            return Result(1, int.Parse(p.ID));
        }

        public int ChangeMobileNumber(string ProfileID, string CountryID, string MobileNo)
        {
            var p = Profile(ProfileID);
            if (p == null) return 0;
            var owner = ByMobile(CountryID, MobileNo);
            if (owner != null) return owner == p ? -2 : -1;
            p.MobileCountryID = CountryID;
            p.MobileNo = MobileNo;
            return 1;
        }

        public DT_Profiles[] GetProfile(string ProfileID, string LngID)
        {
            var p = Profile(ProfileID);
            return p == null ? new DT_Profiles[0] : new[] { ToDT(p, LngID) };
        }

        public DT_Result UpdateProfile(string ProfileID, string FirstName, string LastName, string CountryID, string CityID, string Region,
            string NationalityID, string Birthday, string GenderID)
        {
            string date = Date(Birthday);
            return Change(ProfileID, p =>
            {
                p.FirstName = FirstName; p.LastName = LastName; p.CountryID = CountryID; p.CityID = CityID; p.Region = Region;
                p.NationalityID = NationalityID; p.Birthday = date; p.GenderID = GenderID;
            });
        }

        public DT_Result UpdateLanguage(string ProfileID, string LngID)
        {
            return Change(ProfileID, p => p.LngID = LngID);
        }

        DT_Profiles ToDT(Profile p, string lng)
        {
            var c = Country(p.CountryID);
            var n = Country(p.NationalityID);
            var m = Country(p.MobileCountryID);
            var city = c == null ? null : c.Cities.Find(x => x.ID == p.CityID);
            return new DT_Profiles
            {
                ProfileID = p.ID, FirstName = p.FirstName, LastName = p.LastName, CountryID = p.CountryID,
                CountryName = c == null ? "" : c.Name(lng), CountryCodeName = m == null ? "" : m.Dial, MobileNo = p.MobileNo,
                CityName = city == null ? "" : city.Name(lng), NationalityName = n == null ? "" : n.Nationality(lng),
                Region = p.Region, Birthday = p.Birthday, GenderID = p.GenderID,
                Latitude = p.Latitude == "" ? "0" : p.Latitude, Longitude = p.Longitude == "" ? "0" : p.Longitude
            };
        }

        DT_Result Change(string id, Action<Profile> change)
        {
            var p = Profile(id);
            if (p == null) return Result(0, 0);
            change(p);
            return Result(1, int.Parse(p.ID));
        }

        Profile ByMobile(string countryID, string mobile)
        {
            string m = mobile.Trim().TrimStart('0');
            return m == "" ? null : Data.Profiles.Find(x => x.MobileCountryID == countryID && x.MobileNo.TrimStart('0') == m);
        }

        Profile Profile(string id) { return Data.Profiles.Find(x => x.ID == id); }
        Country Country(string id) { return Data.Countries.Find(x => x.ID == id); }
        static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }
        static string NextID(IEnumerable<string> ids) { return (ids.Select(int.Parse).DefaultIfEmpty().Max() + 1).ToString(); }
        static DT_Result Result(int affected, int value) { return new DT_Result { ReturnAffected = affected, ReturnValue = value }; }
        static string Date(string s) { return DateTime.ParseExact(s, "yyyy/M/d", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd"); }
    }

    // The seed file's shape (Data.xml); the service changes it in memory only.
    [XmlRoot("Data")]
    public class Data
    {
        [XmlAttribute] public string User, Key;
        [XmlElement("Country")] public List<Country> Countries;
        [XmlElement("Category")] public List<Category> Categories;
        [XmlElement("Item")] public List<Item> Items;
        [XmlElement("Profile")] public List<Profile> Profiles;
        [XmlElement("Ad")] public List<Ad> Ads;

        public static Data Load(string file)
        {
            using (var s = File.OpenRead(file)) return (Data)new XmlSerializer(typeof(Data)).Deserialize(s);
        }
    }

    public class Named
    {
        [XmlAttribute] public string ID, En, Ar;
        public string Name(string lng) { return lng == "2" ? Ar : En; }
    }

    public class Country : Named
    {
        [XmlAttribute] public string ISO, Dial, NatEn, NatAr;
        [XmlElement("City")] public List<Named> Cities;
        public string Nationality(string lng) { return lng == "2" ? NatAr : NatEn; }
    }

    public class Category : Named
    {
        [XmlAttribute] public string Parent = "0", File = "";
    }

    public class Item
    {
        [XmlAttribute] public string ID, Group, TitleEn, TitleAr;
        public string En, Ar;
    }

    public class Profile
    {
        [XmlAttribute] public string ID, FirstName, LastName, UserName = "", Email, Password, CountryID, CityID = "", Region = "", NationalityID,
            Birthday, GenderID, MobileCountryID, MobileNo, LngID, Latitude = "0", Longitude = "0";
        [XmlAttribute] public bool Activated;
    }

    public class Ad
    {
        [XmlAttribute] public string ID, ProfileID, LngID, CategoryID, SubCategoryID, Name, Desc;
        [XmlAttribute(DataType = "date")] public DateTime Expiry;
    }

    // What the operations answer with, as the app's proxy reads them.
    [XmlType(Namespace = Server.Ns)]
    public class DT_Login { public string ReturnValue, LngID = "", ProfileID = ""; }

    [XmlType(Namespace = Server.Ns)]
    public class DT_Result { public int ReturnAffected, ReturnValue; }

    [XmlType(Namespace = Server.Ns)]
    public class DT_Countries { public string CountryID, Name, NationalityName, CountryCode, CountryISO; }

    [XmlType(Namespace = Server.Ns)]
    public class DT_Cities { public string CityID, Name; }

    [XmlType(Namespace = Server.Ns)]
    public class DT_Categories { public string CategoryID, Name, File; }

    [XmlType(Namespace = Server.Ns)]
    public class DT_Items { public string ItemID, Title, Details; }

    [XmlType(Namespace = Server.Ns)]
    public class DT_Ads { public string AdID, CategoryID, CategoryName, SubCategoryID, SubCategoryName, AdName, AdDesc, ExpiryDate; }

    [XmlType(Namespace = Server.Ns)]
    public class DT_Profiles
    {
        public string ProfileID, FirstName, LastName, CountryID, CountryName, CountryCodeName, MobileNo, CityName, NationalityName, Region,
            Birthday, GenderID, Latitude, Longitude;
    }
}
