// Web-reference proxy for the classified-ads web service (SOAP 1.1, document/literal), in the shape
// that generated ASP.NET web-service proxies have.
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Welnetec.Droid.DT
{
    [WebServiceBinding(Name = "WSDBSoap", Namespace = WSDB.Ns)]
    [SoapDocumentService(Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
    public partial class WSDB : SoapHttpClientProtocol
    {
        /// <summary>
        /// Serves three roles at once: the prefix of every SOAP action string (Ns + "Login"), the
        /// request and response namespace on each operation, and the XML namespace of every DT type
        /// below. It must match the namespace the server publishes, or requests and replies stop
        /// binding.
        /// </summary>
        public const string Ns = "http://tempuri.org/";

        /// <summary>
        /// Each instance is bound to one endpoint chosen here. The screens create a new WSDB for
        /// each request, so a changed WSDB_PORT takes effect the next time one is built.
        /// </summary>
        public WSDB()
        {
            // The port comes from the WSDB_PORT environment variable, else 8733: unset gives port
            // 8733 on localhost, and WSDB_PORT=9000 gives port 9000. Only a missing (null)
            // variable falls back; any set value, including an empty one, is used as is.
            Url = "http://localhost:" + (System.Environment.GetEnvironmentVariable("WSDB_PORT") ?? "8733") + "/WSDB.asmx";
        }

        /// <summary>
        /// Wrapped document/literal: the arguments travel as child elements of a Login element,
        /// each named after its C# parameter and in parameter order. Renaming or reordering
        /// parameters changes the message the server receives.
        /// </summary>
        [SoapDocumentMethod(Ns + "Login", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public DT_Login Login(string WSUserName, string WSPassword, string Mobile, string Password, string CountryISO)
        {
            // Invoke finds this method's SOAP metadata by the name string, so the string must
            // equal the C# method name. The object array must list the arguments in parameter
            // order. Element 0 of the returned array is the deserialized return value, cast to the
            // declared type. The calling thread blocks until the reply arrives, and faults or HTTP
            // errors are thrown here.
            return (DT_Login)Invoke("Login", new object[] { WSUserName, WSPassword, Mobile, Password, CountryISO })[0];
        }
        /// <summary>
        /// Raised once per LoginAsync call when the reply, an error or a cancellation arrives. With
        /// no subscriber the outcome is discarded.
        /// </summary>
        public event LoginCompletedEventHandler LoginCompleted;
        public void LoginAsync(string WSUserName, string WSPassword, string Mobile, string Password, string CountryISO)
        {
            // Takes the same argument array as the blocking call. The callback gets an object,
            // which is cast back to InvokeCompletedEventArgs and wrapped in the typed args. The
            // typed args' Result rethrows any failure. The three-argument InvokeAsync passes no
            // user state, so UserState is null in every completion. Completion is posted through
            // the synchronization context captured when the call starts.
            InvokeAsync("Login", new object[] { WSUserName, WSPassword, Mobile, Password, CountryISO }, a => LoginCompleted?.Invoke(this, new LoginCompletedEventArgs((InvokeCompletedEventArgs)a)));
        }

        /// <summary>
        /// Each returned element is a DT.DT_Countries, which is also a Welnetec.Droid.DT_Countries,
        /// so results can go straight into lists typed with the base class.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetCountries", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public DT_Countries[] GetCountries(string WSUserName, string WSPassword, string LngID)
        {
            // A reply with no rows can give an empty array, or null if the result element is
            // absent, so callers should allow for both before iterating.
            return (DT_Countries[])Invoke("GetCountries", new object[] { WSUserName, WSPassword, LngID })[0];
        }
        public event GetCountriesCompletedEventHandler GetCountriesCompleted;
        public void GetCountriesAsync(string WSUserName, string WSPassword, string LngID)
        {
            InvokeAsync("GetCountries", new object[] { WSUserName, WSPassword, LngID }, a => GetCountriesCompleted?.Invoke(this, new GetCountriesCompletedEventArgs((InvokeCompletedEventArgs)a)));
        }

        /// <summary>
        /// Cities are scoped by CountryID, so a country has to be chosen before this is useful.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetCities", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public DT_Cities[] GetCities(string WSUserName, string WSPassword, string CountryID, string LngID)
        {
            return (DT_Cities[])Invoke("GetCities", new object[] { WSUserName, WSPassword, CountryID, LngID })[0];
        }
        public event GetCitiesCompletedEventHandler GetCitiesCompleted;
        public void GetCitiesAsync(string WSUserName, string WSPassword, string CountryID, string LngID)
        {
            InvokeAsync("GetCities", new object[] { WSUserName, WSPassword, CountryID, LngID }, a => GetCitiesCompleted?.Invoke(this, new GetCitiesCompletedEventArgs((InvokeCompletedEventArgs)a)));
        }

        /// <summary>
        /// Every argument is a string, including Top and ParentID. SubCategory passes a parent
        /// CategoryID as ParentID to get that category's children.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetCategories", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public DT_Categories[] GetCategories(string WSUserName, string WSPassword, string Top, string LngID, string ParentID)
        {
            return (DT_Categories[])Invoke("GetCategories", new object[] { WSUserName, WSPassword, Top, LngID, ParentID })[0];
        }
        public event GetCategoriesCompletedEventHandler GetCategoriesCompleted;
        public void GetCategoriesAsync(string WSUserName, string WSPassword, string Top, string LngID, string ParentID)
        {
            InvokeAsync("GetCategories", new object[] { WSUserName, WSPassword, Top, LngID, ParentID }, a => GetCategoriesCompleted?.Invoke(this, new GetCategoriesCompletedEventArgs((InvokeCompletedEventArgs)a)));
        }

        /// <summary>
        /// GroupID, Top and LngID are sent as text. The reply is a DT_Items array with string
        /// fields only.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetItems", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public DT_Items[] GetItems(string WSUserName, string WSPassword, string GroupID, string Top, string LngID)
        {
            return (DT_Items[])Invoke("GetItems", new object[] { WSUserName, WSPassword, GroupID, Top, LngID })[0];
        }
        public event GetItemsCompletedEventHandler GetItemsCompleted;
        public void GetItemsAsync(string WSUserName, string WSPassword, string GroupID, string Top, string LngID)
        {
            InvokeAsync("GetItems", new object[] { WSUserName, WSPassword, GroupID, Top, LngID }, a => GetItemsCompleted?.Invoke(this, new GetItemsCompletedEventArgs((InvokeCompletedEventArgs)a)));
        }

        /// <summary>
        /// Fourteen arguments in a fixed order. Birthday and every ID travel as strings, so their
        /// format is whatever the server parses.
        /// </summary>
        [SoapDocumentMethod(Ns + "Register", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public DT_Result Register(string WSUserName, string WSPassword, string FirstName, string LastName, string UserName, string Email, string CountryID, string NationalityID, string Birthday, string GenderID, string MobileCountryID, string MobileNo, string LngID, string Password)
        {
            return (DT_Result)Invoke("Register", new object[] { WSUserName, WSPassword, FirstName, LastName, UserName, Email, CountryID, NationalityID, Birthday, GenderID, MobileCountryID, MobileNo, LngID, Password })[0];
        }
        public event RegisterCompletedEventHandler RegisterCompleted;
        public void RegisterAsync(string WSUserName, string WSPassword, string FirstName, string LastName, string UserName, string Email, string CountryID, string NationalityID, string Birthday, string GenderID, string MobileCountryID, string MobileNo, string LngID, string Password)
        {
            InvokeAsync("Register", new object[] { WSUserName, WSPassword, FirstName, LastName, UserName, Email, CountryID, NationalityID, Birthday, GenderID, MobileCountryID, MobileNo, LngID, Password }, a => RegisterCompleted?.Invoke(this, new RegisterCompletedEventArgs((InvokeCompletedEventArgs)a)));
        }

        /// <summary>
        /// Returns a bare int rather than a DT_Result.
        /// </summary>
        [SoapDocumentMethod(Ns + "ResetPassword", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public int ResetPassword(string WSUserName, string WSPassword, string LngID, string CountryISO, string MobileOrEmail)
        {
            // This is an unboxing cast, so the deserialized reply must be exactly an int or an
            // InvalidCastException is thrown.
            return (int)Invoke("ResetPassword", new object[] { WSUserName, WSPassword, LngID, CountryISO, MobileOrEmail })[0];
        }
        public event ResetPasswordCompletedEventHandler ResetPasswordCompleted;
        public void ResetPasswordAsync(string WSUserName, string WSPassword, string LngID, string CountryISO, string MobileOrEmail)
        {
            InvokeAsync("ResetPassword", new object[] { WSUserName, WSPassword, LngID, CountryISO, MobileOrEmail }, a => ResetPasswordCompleted?.Invoke(this, new ResetPasswordCompletedEventArgs((InvokeCompletedEventArgs)a)));
        }

        /// <summary>
        /// CheckActivation, GetLocation and UpdateLocation have no async twin or completion event.
        /// Callers can only use them blocking, and the calling thread waits for the reply.
        /// </summary>
        [SoapDocumentMethod(Ns + "CheckActivation", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public bool CheckActivation(string WSUserName, string WSPassword, string ProfileID)
        {
            return (bool)Invoke("CheckActivation", new object[] { WSUserName, WSPassword, ProfileID })[0];
        }

        /// <summary>
        /// Reuses the DT_Profiles shape, so its rows come back in the same type as GetProfile's.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetLocation", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public DT_Profiles[] GetLocation(string WSUserName, string WSPassword, string ProfileID)
        {
            return (DT_Profiles[])Invoke("GetLocation", new object[] { WSUserName, WSPassword, ProfileID })[0];
        }

        /// <summary>
        /// Latitude and Longitude are sent as strings, so the caller decides their text format.
        /// </summary>
        [SoapDocumentMethod(Ns + "UpdateLocation", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public DT_Result UpdateLocation(string WSUserName, string WSPassword, string ProfileID, string Latitude, string Longitude)
        {
            return (DT_Result)Invoke("UpdateLocation", new object[] { WSUserName, WSPassword, ProfileID, Latitude, Longitude })[0];
        }

        /// <summary>
        /// Takes both the parent CategoryID and the SubCategoryID, the same pair that SubCategory
        /// hands on to the InsertAd screen.
        /// </summary>
        [SoapDocumentMethod(Ns + "InsertAd", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public DT_Result InsertAd(string WSUserName, string WSPassword, string LngID, string ProfileID, string CategoryID, string SubCategoryID, string AdName, string AdDesc)
        {
            return (DT_Result)Invoke("InsertAd", new object[] { WSUserName, WSPassword, LngID, ProfileID, CategoryID, SubCategoryID, AdName, AdDesc })[0];
        }
        public event InsertAdCompletedEventHandler InsertAdCompleted;
        public void InsertAdAsync(string WSUserName, string WSPassword, string LngID, string ProfileID, string CategoryID, string SubCategoryID, string AdName, string AdDesc)
        {
            InvokeAsync("InsertAd", new object[] { WSUserName, WSPassword, LngID, ProfileID, CategoryID, SubCategoryID, AdName, AdDesc }, a => InsertAdCompleted?.Invoke(this, new InsertAdCompletedEventArgs((InvokeCompletedEventArgs)a)));
        }

        /// <summary>
        /// The operation is spelled UpadeAd in the method name, the action and the Invoke string
        /// alike. All three must keep matching the server's operation name, so changing only one
        /// breaks the call.
        /// </summary>
        [SoapDocumentMethod(Ns + "UpadeAd", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public DT_Result UpadeAd(string WSUserName, string WSPassword, string AdID, string CategoryID, string SubCategoryID, string AdName, string AdDesc)
        {
            return (DT_Result)Invoke("UpadeAd", new object[] { WSUserName, WSPassword, AdID, CategoryID, SubCategoryID, AdName, AdDesc })[0];
        }
        public event UpadeAdCompletedEventHandler UpadeAdCompleted;
        public void UpadeAdAsync(string WSUserName, string WSPassword, string AdID, string CategoryID, string SubCategoryID, string AdName, string AdDesc)
        {
            InvokeAsync("UpadeAd", new object[] { WSUserName, WSPassword, AdID, CategoryID, SubCategoryID, AdName, AdDesc }, a => UpadeAdCompleted?.Invoke(this, new UpadeAdCompletedEventArgs((InvokeCompletedEventArgs)a)));
        }

        /// <summary>
        /// Days is sent as a string, so the caller must supply it as text.
        /// </summary>
        [SoapDocumentMethod(Ns + "RenewAd", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public DT_Result RenewAd(string WSUserName, string WSPassword, string AdID, string Days)
        {
            return (DT_Result)Invoke("RenewAd", new object[] { WSUserName, WSPassword, AdID, Days })[0];
        }
        public event RenewAdCompletedEventHandler RenewAdCompleted;
        public void RenewAdAsync(string WSUserName, string WSPassword, string AdID, string Days)
        {
            InvokeAsync("RenewAd", new object[] { WSUserName, WSPassword, AdID, Days }, a => RenewAdCompleted?.Invoke(this, new RenewAdCompletedEventArgs((InvokeCompletedEventArgs)a)));
        }

        /// <summary>
        /// ProfileAds lists these rows. It forwards each row's IDs, names and texts to EditAd
        /// without a further request.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetProfileAds", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public DT_Ads[] GetProfileAds(string WSUserName, string WSPassword, string ProfileID, string LngID)
        {
            return (DT_Ads[])Invoke("GetProfileAds", new object[] { WSUserName, WSPassword, ProfileID, LngID })[0];
        }
        public event GetProfileAdsCompletedEventHandler GetProfileAdsCompleted;
        public void GetProfileAdsAsync(string WSUserName, string WSPassword, string ProfileID, string LngID)
        {
            InvokeAsync("GetProfileAds", new object[] { WSUserName, WSPassword, ProfileID, LngID }, a => GetProfileAdsCompleted?.Invoke(this, new GetProfileAdsCompletedEventArgs((InvokeCompletedEventArgs)a)));
        }

        /// <summary>
        /// Sends both passwords as plain strings inside the SOAP body. Success or failure comes
        /// back in the DT_Result.
        /// </summary>
        [SoapDocumentMethod(Ns + "ChangePassword", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public DT_Result ChangePassword(string WSUserName, string WSPassword, string ProfileID, string CurrentPassword, string NewPassword)
        {
            return (DT_Result)Invoke("ChangePassword", new object[] { WSUserName, WSPassword, ProfileID, CurrentPassword, NewPassword })[0];
        }
        public event ChangePasswordCompletedEventHandler ChangePasswordCompleted;
        public void ChangePasswordAsync(string WSUserName, string WSPassword, string ProfileID, string CurrentPassword, string NewPassword)
        {
            InvokeAsync("ChangePassword", new object[] { WSUserName, WSPassword, ProfileID, CurrentPassword, NewPassword }, a => ChangePasswordCompleted?.Invoke(this, new ChangePasswordCompletedEventArgs((InvokeCompletedEventArgs)a)));
        }

        /// <summary>
        /// Returns a bare int like ResetPassword, so its Invoke result is unboxed the same way.
        /// </summary>
        [SoapDocumentMethod(Ns + "ChangeMobileNumber", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public int ChangeMobileNumber(string WSUserName, string WSPassword, string ProfileID, string CountryID, string MobileNo)
        {
            return (int)Invoke("ChangeMobileNumber", new object[] { WSUserName, WSPassword, ProfileID, CountryID, MobileNo })[0];
        }
        public event ChangeMobileNumberCompletedEventHandler ChangeMobileNumberCompleted;
        public void ChangeMobileNumberAsync(string WSUserName, string WSPassword, string ProfileID, string CountryID, string MobileNo)
        {
            InvokeAsync("ChangeMobileNumber", new object[] { WSUserName, WSPassword, ProfileID, CountryID, MobileNo }, a => ChangeMobileNumberCompleted?.Invoke(this, new ChangeMobileNumberCompletedEventArgs((InvokeCompletedEventArgs)a)));
        }

        /// <summary>
        /// The reply is an array even though it is asked for one ProfileID, so readers take a row
        /// from it.
        /// </summary>
        [SoapDocumentMethod(Ns + "GetProfile", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public DT_Profiles[] GetProfile(string WSUserName, string WSPassword, string ProfileID, string LngID)
        {
            return (DT_Profiles[])Invoke("GetProfile", new object[] { WSUserName, WSPassword, ProfileID, LngID })[0];
        }
        public event GetProfileCompletedEventHandler GetProfileCompleted;
        public void GetProfileAsync(string WSUserName, string WSPassword, string ProfileID, string LngID)
        {
            InvokeAsync("GetProfile", new object[] { WSUserName, WSPassword, ProfileID, LngID }, a => GetProfileCompleted?.Invoke(this, new GetProfileCompletedEventArgs((InvokeCompletedEventArgs)a)));
        }

        /// <summary>
        /// Eleven arguments, including CityID and Region, which Register does not take.
        /// </summary>
        [SoapDocumentMethod(Ns + "UpdateProfile", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public DT_Result UpdateProfile(string WSUserName, string WSPassword, string ProfileID, string FirstName, string LastName, string CountryID, string CityID, string Region, string NationalityID, string Birthday, string GenderID)
        {
            return (DT_Result)Invoke("UpdateProfile", new object[] { WSUserName, WSPassword, ProfileID, FirstName, LastName, CountryID, CityID, Region, NationalityID, Birthday, GenderID })[0];
        }
        public event UpdateProfileCompletedEventHandler UpdateProfileCompleted;
        public void UpdateProfileAsync(string WSUserName, string WSPassword, string ProfileID, string FirstName, string LastName, string CountryID, string CityID, string Region, string NationalityID, string Birthday, string GenderID)
        {
            InvokeAsync("UpdateProfile", new object[] { WSUserName, WSPassword, ProfileID, FirstName, LastName, CountryID, CityID, Region, NationalityID, Birthday, GenderID }, a => UpdateProfileCompleted?.Invoke(this, new UpdateProfileCompletedEventArgs((InvokeCompletedEventArgs)a)));
        }

        /// <summary>
        /// Changes only the language of the given profile. The reply is the usual DT_Result.
        /// </summary>
        [SoapDocumentMethod(Ns + "UpdateLanguage", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public DT_Result UpdateLanguage(string WSUserName, string WSPassword, string ProfileID, string LngID)
        {
            return (DT_Result)Invoke("UpdateLanguage", new object[] { WSUserName, WSPassword, ProfileID, LngID })[0];
        }
        public event UpdateLanguageCompletedEventHandler UpdateLanguageCompleted;
        public void UpdateLanguageAsync(string WSUserName, string WSPassword, string ProfileID, string LngID)
        {
            InvokeAsync("UpdateLanguage", new object[] { WSUserName, WSPassword, ProfileID, LngID }, a => UpdateLanguageCompleted?.Invoke(this, new UpdateLanguageCompletedEventArgs((InvokeCompletedEventArgs)a)));
        }
    }

    /// <summary>
    /// Shared base for every typed completion args class. AsyncCompletedEventArgs holds Error,
    /// Cancelled and UserState, while this class keeps the raw result array and exposes element 0
    /// as T.
    /// </summary>
    public class WSDBCompletedEventArgs<T> : AsyncCompletedEventArgs
    {
        /// <summary>
        /// The whole object array from InvokeCompletedEventArgs; only index 0 is ever read.
        /// </summary>
        private readonly object[] results;

        /// <summary>
        /// Copies the failure, the cancellation flag and the user state into the base class, so
        /// RaiseExceptionIfNecessary can act on them.
        /// </summary>
        internal WSDBCompletedEventArgs(InvokeCompletedEventArgs a) : base(a.Error, a.Cancelled, a.UserState)
        {
            results = a.Results;
        }

        public T Result
        {
            get
            {
                // Throws a TargetInvocationException wrapping Error if the call failed, or an
                // InvalidOperationException if it was cancelled. Reading Result is therefore where
                // a handler learns of failure, and ProfileAds and SubCategory rely on their catch
                // blocks for this.
                RaiseExceptionIfNecessary();
                // For the int-typed args this unboxes. T must equal the type the reply was
                // deserialized to, or the cast throws.
                return (T)results[0];
            }
        }
    }

    /// <summary>
    /// Each delegate and args pair fixes one operation's result type. The type argument must match
    /// the cast in the matching blocking method. Only code in this assembly can call the internal
    /// constructors.
    /// </summary>
    public delegate void LoginCompletedEventHandler(object sender, LoginCompletedEventArgs e);
    public class LoginCompletedEventArgs : WSDBCompletedEventArgs<DT_Login> { internal LoginCompletedEventArgs(InvokeCompletedEventArgs a) : base(a) { } }
    public delegate void GetCountriesCompletedEventHandler(object sender, GetCountriesCompletedEventArgs e);
    public class GetCountriesCompletedEventArgs : WSDBCompletedEventArgs<DT_Countries[]> { internal GetCountriesCompletedEventArgs(InvokeCompletedEventArgs a) : base(a) { } }
    public delegate void GetCitiesCompletedEventHandler(object sender, GetCitiesCompletedEventArgs e);
    public class GetCitiesCompletedEventArgs : WSDBCompletedEventArgs<DT_Cities[]> { internal GetCitiesCompletedEventArgs(InvokeCompletedEventArgs a) : base(a) { } }
    public delegate void GetCategoriesCompletedEventHandler(object sender, GetCategoriesCompletedEventArgs e);
    public class GetCategoriesCompletedEventArgs : WSDBCompletedEventArgs<DT_Categories[]> { internal GetCategoriesCompletedEventArgs(InvokeCompletedEventArgs a) : base(a) { } }
    public delegate void GetItemsCompletedEventHandler(object sender, GetItemsCompletedEventArgs e);
    public class GetItemsCompletedEventArgs : WSDBCompletedEventArgs<DT_Items[]> { internal GetItemsCompletedEventArgs(InvokeCompletedEventArgs a) : base(a) { } }
    public delegate void RegisterCompletedEventHandler(object sender, RegisterCompletedEventArgs e);
    public class RegisterCompletedEventArgs : WSDBCompletedEventArgs<DT_Result> { internal RegisterCompletedEventArgs(InvokeCompletedEventArgs a) : base(a) { } }
    public delegate void ResetPasswordCompletedEventHandler(object sender, ResetPasswordCompletedEventArgs e);
    /// <summary>
    /// Int-typed, like ChangeMobileNumber's args, so Result unboxes a bare integer rather than
    /// returning a DT_Result.
    /// </summary>
    public class ResetPasswordCompletedEventArgs : WSDBCompletedEventArgs<int> { internal ResetPasswordCompletedEventArgs(InvokeCompletedEventArgs a) : base(a) { } }
    public delegate void InsertAdCompletedEventHandler(object sender, InsertAdCompletedEventArgs e);
    public class InsertAdCompletedEventArgs : WSDBCompletedEventArgs<DT_Result> { internal InsertAdCompletedEventArgs(InvokeCompletedEventArgs a) : base(a) { } }
    public delegate void UpadeAdCompletedEventHandler(object sender, UpadeAdCompletedEventArgs e);
    public class UpadeAdCompletedEventArgs : WSDBCompletedEventArgs<DT_Result> { internal UpadeAdCompletedEventArgs(InvokeCompletedEventArgs a) : base(a) { } }
    public delegate void RenewAdCompletedEventHandler(object sender, RenewAdCompletedEventArgs e);
    public class RenewAdCompletedEventArgs : WSDBCompletedEventArgs<DT_Result> { internal RenewAdCompletedEventArgs(InvokeCompletedEventArgs a) : base(a) { } }
    public delegate void GetProfileAdsCompletedEventHandler(object sender, GetProfileAdsCompletedEventArgs e);
    public class GetProfileAdsCompletedEventArgs : WSDBCompletedEventArgs<DT_Ads[]> { internal GetProfileAdsCompletedEventArgs(InvokeCompletedEventArgs a) : base(a) { } }
    public delegate void ChangePasswordCompletedEventHandler(object sender, ChangePasswordCompletedEventArgs e);
    public class ChangePasswordCompletedEventArgs : WSDBCompletedEventArgs<DT_Result> { internal ChangePasswordCompletedEventArgs(InvokeCompletedEventArgs a) : base(a) { } }
    public delegate void ChangeMobileNumberCompletedEventHandler(object sender, ChangeMobileNumberCompletedEventArgs e);
    public class ChangeMobileNumberCompletedEventArgs : WSDBCompletedEventArgs<int> { internal ChangeMobileNumberCompletedEventArgs(InvokeCompletedEventArgs a) : base(a) { } }
    public delegate void GetProfileCompletedEventHandler(object sender, GetProfileCompletedEventArgs e);
    /// <summary>
    /// Result is an array of profiles, matching GetProfile's return type.
    /// </summary>
    public class GetProfileCompletedEventArgs : WSDBCompletedEventArgs<DT_Profiles[]> { internal GetProfileCompletedEventArgs(InvokeCompletedEventArgs a) : base(a) { } }
    public delegate void UpdateProfileCompletedEventHandler(object sender, UpdateProfileCompletedEventArgs e);
    public class UpdateProfileCompletedEventArgs : WSDBCompletedEventArgs<DT_Result> { internal UpdateProfileCompletedEventArgs(InvokeCompletedEventArgs a) : base(a) { } }
    public delegate void UpdateLanguageCompletedEventHandler(object sender, UpdateLanguageCompletedEventArgs e);
    public class UpdateLanguageCompletedEventArgs : WSDBCompletedEventArgs<DT_Result> { internal UpdateLanguageCompletedEventArgs(InvokeCompletedEventArgs a) : base(a) { } }

    /// <summary>
    /// Derives from Welnetec.Droid.DT_Countries, so every deserialized country is also the
    /// screen-side type. No members are added.
    /// </summary>
    [XmlType(Namespace = WSDB.Ns)]
    public class DT_Countries : Droid.DT_Countries { }

    /// <summary>
    /// Reply of Login. Here ReturnValue is a string, unlike the int in DT_Result. LngID and
    /// ProfileID share names with arguments that most other operations take.
    /// </summary>
    [XmlType(Namespace = WSDB.Ns)]
    public class DT_Login
    {
        /// <summary>
        /// Being a string, any check of this value against a result code is a text comparison.
        /// </summary>
        public string ReturnValue { get; set; }
        public string LngID { get; set; }
        public string ProfileID { get; set; }
    }

    /// <summary>
    /// Common reply of the write operations. An element missing from the reply leaves its property
    /// at 0.
    /// </summary>
    [XmlType(Namespace = WSDB.Ns)]
    public class DT_Result
    {
        public int ReturnAffected { get; set; }
        public int ReturnValue { get; set; }
    }

    /// <summary>
    /// IDs stay strings here and are passed back as strings to operations such as UpdateProfile.
    /// </summary>
    [XmlType(Namespace = WSDB.Ns)]
    public class DT_Cities
    {
        public string CityID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Kept apart from Welnetec.Droid.DT_Categories, whose only constructor takes three arguments.
    /// XmlSerializer needs a public parameterless constructor, which this class has implicitly.
    /// </summary>
    [XmlType(Namespace = WSDB.Ns)]
    public class DT_Categories
    {
        public string CategoryID { get; set; }
        public string Name { get; set; }
        public string File { get; set; }
    }

    [XmlType(Namespace = WSDB.Ns)]
    public class DT_Items
    {
        public string ItemID { get; set; }
        public string Title { get; set; }
        public string Details { get; set; }
    }

    /// <summary>
    /// ExpiryDate stays a string, so ProfileAds shows it exactly as the server sent it.
    /// </summary>
    [XmlType(Namespace = WSDB.Ns)]
    public class DT_Ads
    {
        public string AdID { get; set; }
        public string CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string SubCategoryID { get; set; }
        public string SubCategoryName { get; set; }
        public string AdName { get; set; }
        public string AdDesc { get; set; }
        public string ExpiryDate { get; set; }
    }

    /// <summary>
    /// Fourteen string properties whose names are also their XML element names. Renaming a property
    /// makes it stop matching its element, and it then stays null.
    /// </summary>
    [XmlType(Namespace = WSDB.Ns)]
    public class DT_Profiles
    {
        public string ProfileID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CountryID { get; set; }
        public string CountryName { get; set; }
        public string CountryCodeName { get; set; }
        public string MobileNo { get; set; }
        public string CityName { get; set; }
        public string NationalityName { get; set; }
        public string Region { get; set; }
        public string Birthday { get; set; }
        public string GenderID { get; set; }
        /// <summary>
        /// Kept as strings, the same form UpdateLocation sends them in.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }
    }
}
