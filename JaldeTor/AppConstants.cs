/*
 * Gathers the app's fixed values in one static class: HTTP header names and values,
 * identity-provider settings, a TLS public-key list, contact details, web page links, plan and
 * plan-ID labels, error and help texts, event names, colours, number formats, setting names and
 * survey identifiers. No method runs here. The const members are compile-time constants. The
 * static readonly and plain static members, including the two help-text dictionaries, are built
 * once when the type initialises. So a failure while building them, such as a repeated dictionary
 * key, appears on the first use of one of those fields and not on use of a const.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace JaldeTor
{
    /// <summary>
    /// Being static, the class cannot be instantiated and every member is read through the type
    /// name.
    /// </summary>
    public static class AppConstants
    {
        #region Request Headers
        /// <summary>
        /// These are standard HTTP header names. HTTP matches header names without regard to case,
        /// so the casing here only affects how the header is written on the wire.
        /// </summary>
        public const string Accept = "Accept";
        public const string ContentType = "Content-Type";
        public const string ApplicationJson = "application/json";
        public const string Host = "Host";
        /// <summary>
        /// The two Ocp-Apim names are request headers read by Azure API Management. Their values
        /// are OcpApimSubscriptionVal and OcpApimTraceVal further down; the trace value is the text
        /// "false", not a bool, because header values are strings.
        /// </summary>
        public const string OcpApimSubscriptionKey = "Ocp-Apim-Subscription-Key";
        public const string OcpApimTraceKey = "Ocp-Apim-Trace";
        /// <summary>
        /// A no-cache directive lets a cache keep a response but requires it to revalidate with the
        /// server before reusing it.
        /// </summary>
        public const string CacheControlKey = "Cache-Control";
        public const string CacheControlVal = "no-cache";
        #endregion

        #region AzureAD
        /// <summary>
        /// The key text "MemberToken" differs from the field name, so a search for the stored token
        /// must use the string, not the identifier.
        /// </summary>
        public const string UserTokenKey = "MemberToken";
        /// <summary>
        /// Bearer and Authorization combine under the bearer-token scheme as "Authorization: Bearer
        /// &lt;token&gt;", with exactly one space between the scheme and the token.
        /// </summary>
        public const string Bearer = "Bearer";
        public const string Authorization = "Authorization";

        public const string IdpDomain = "idp.healthplan.example";
        public const string AuthServerId = "YOUR_AUTH_SERVER_ID";
        /// <summary>
        /// This is the OAuth 2.0 authorization server metadata path. It has no leading slash, so a
        /// base address it is appended to needs a trailing slash.
        /// </summary>
        public const string IdpMetadata = ".well-known/oauth-authorization-server";
        public const string ClientId = "YOUR_CLIENT_ID";
        /// <summary>
        /// The redirect URI uses a custom scheme with a single slash after the colon. OAuth
        /// compares redirect URIs as exact strings, so this text has to equal the one registered
        /// for ClientId character for character.
        /// </summary>
        public const string RedirectUri = "com.solrolix.jaldetor:/callback";
        public const string CreateAccountWebPage = "https://login.healthplan.example/signin/register";
        public const string ForgotPassWebPage = "https://login.healthplan.example/signin/forgot-password";
        #endregion

        /// <summary>
        /// This is a bare host name with no scheme or path, in the form the Host header defined
        /// above expects.
        /// </summary>
        public const string SolrolixHost = "api.healthplan.example";
        public const string OcpApimSubscriptionVal = "YOUR_SUBSCRIPTION_KEY";
        public const string OcpApimTraceVal = "false";

        /// <summary>
        /// The value is one string built by concatenating literals. Each piece ends in a space, so
        /// the result contains embedded spaces, and only the literal "," separates its two entries.
        /// </summary>
        public const string TlsPublicKeys = "MIIBCgKCAQEAtUtbVgfnbrTRwpnmIlXv " +
            "Yq0E8wTL4DHQCnK0ANmtSnUMA+jxreInAbmkWG3jKVRcN/GyJe2u5C/odtH5N7Xo " +
            "Pst+mS894pWLH5grj5Y7FjEXjqdWKzAOAWdVQn6fMIyoxiM0gC1GtPq3ZNfWk+h/ " +
            "L01K5p1yf9wvH/haS0ME8yjPyy9ObZvYd1xnP6Pcm6TYDeZ/syjYma0QEZL26pvj " +
            "wlrLLaRnHLhk/Bi9551wOLtA85PAgdHARh0bVcrtZQYHAmMVQZHWEJKa7SDNux1L " +
            "fQK/izdD7yFOxN9Xqq31KugnFETMvsN9Jw1hg8Zi6rpTDzgQeAXNbrFkJDxYD2dH " +
            "LwIDAQAB" + "," +
            "MIIBCgKCAQEArrOvDKXhq8kz+7vIJyuG " +
            "vJ92PP1AarpRZBAdShmxplUM/Po+oeLFQjvkPcsw/7Bn8KwtYA+89WiDCwO1SFiv " +
            "KtVORMQyFnK74UPYRPt0Lcz4izneteC90tz0kLVb3fOSxBxHckZ6Gy5jf8r9FVaJ " +
            "1yPS2PaGgkTCq2ptT/m4AaQWCDO1+W1PxUDX3LjgK+Pzvw3rqjtEDPzqfAKd8xOA " +
            "wrZFLgStCeoS3md9EvtIQw1DOFQiyW5VRq/U+vuyJURP/YmgXzqtzDv90ahuCRfu " +
            "xgs+WWJpXe1hJtpduRXViXCozBzQudk56hr/m//8I9YiY4PhKDG3sJrLcm+M4zdn " +
            "mwIDAQAB";

        #region Email, Phone
        /// <summary>
        /// The two phone numbers differ in spacing after the area code. They are display text, not
        /// normalised dial strings.
        /// </summary>
        public const string FeedBackEmail = "feedback@healthplan.example";
        public const string CustomerSupportEmail = "support@healthplan.example";
        public const string CustomerSupportPhone = "(800) 555-0100";
        public const string CustomerSupportTTYPhone = "(800)555-0101";
        #endregion

        #region AppWebPages
        /// <summary>
        /// The authenticated and unauthenticated links differ only in the utm_medium query value,
        /// so each pair opens the same page and only the tracking tag changes.
        /// </summary>
        public const string ContactUsWebPageUnAuthenticated = "https://www.healthplan.example/why-solrolix/customer-care/contact-us?utm_source=mobileapp&utm_medium=unauthenticated";
        public const string ContactUsWebPageAuthenticated = "https://www.healthplan.example/why-solrolix/customer-care/contact-us?utm_source=mobileapp&utm_medium=authenticated";
        /// <summary>
        /// These are plain display messages for the end of a session, one for a user sign-out and
        /// one for a timeout.
        /// </summary>
        public const string SignOutMessage = "You have successfully signed out.";
        public const string TimeOutMessage = "Your session has timed out.";
        public const string FindCareWebPage = "https://www.healthplan.example/find-care/";
        public const string TermsOfUseWebPage = "https://www.healthplan.example/legal/terms-of-use";

        /// <summary>
        /// This pair follows the same pattern: one page with a lowercase utm_medium of either
        /// unauthenticated or authenticated.
        /// </summary>
        public const string PrivacyPolicyWebPageUnAuthenticated = "https://www.healthplan.example/legal/privacy-policy?utm_source=mobileapp&utm_medium=unauthenticated";
        public const string PrivacyPolicyWebPageAuthenticated = "https://www.healthplan.example/legal/privacy-policy?utm_source=mobileapp&utm_medium=authenticated";
        #endregion

        #region SplashPage About Solrolix Urls
        /// <summary>
        /// Three pages are each given in two variants, giving six links that differ only in their
        /// utm_medium value.
        /// </summary>
        public const string AboutSOLROLIXWebPageUnAuthenticated = "https://www.healthplan.example/why-solrolix/our-story/about?utm_source=mobileapp&utm_medium=unauthenticated";
        public const string AboutSOLROLIXDentalUnAuthenticated = "https://dental.healthplan.example/plans-and-benefits?utm_source=mobileapp&utm_medium=unauthenticated";
        public const string AboutSOLROLIXMedicalUnAuthenticated = "https://www.healthplan.example/plans/medical/2021/overview?utm_source=mobileapp&utm_medium=unauthenticated";

        public const string AboutSOLROLIXWebPageAuthenticated = "https://www.healthplan.example/why-solrolix/our-story/about?utm_source=mobileapp&utm_medium=authenticated";
        public const string AboutSOLROLIXDentalAuthenticated = "https://dental.healthplan.example/plans-and-benefits?utm_source=mobileapp&utm_medium=authenticated";
        public const string AboutSOLROLIXMedicalAuthenticated = "https://www.healthplan.example/plans/medical/2021/overview?utm_source=mobileapp&utm_medium=authenticated";
        #endregion

        #region PopupIDCardMenu
        /// <summary>
        /// These are menu labels shown to the user. Any code that matches a chosen item against
        /// them must use this exact text, including its capitals.
        /// </summary>
        public const string SelectEmail = "Email ID cards";
        public const string SelectFax = "Fax ID cards";
        public const string SelectSave = "Save to Photos";
        #endregion

        #region Medicare Status
        /// <summary>
        /// The status is held as one comma-and-space separated string, not as a list.
        /// </summary>
        public const string MediCareStatus = "A, B";
        #endregion

        #region Medicare Coverage
        public const string MediCareCoverage = "Self Only";
        #endregion

        #region Deductible Message
        /// <summary>
        /// The Standard and High self-only messages have identical text but are separate constants,
        /// so editing one leaves the other unchanged. HDHPSelf_One_Msg covers the opposite case, a
        /// multi-person plan without the individual figure.
        /// </summary>
        public const string StandardOptionSelfOnly = "Standard Option Self Only";
        public const string StandardOptionSelfOnlyMsg = "If you were on a Self Plus One plan or a Self and Family plan, your family deductible would be tracked here.";
        public const string HighOptionSelfOnly = "High Option Self Only";
        public const string HighOptionSelfOnlyMsg = "If you were on a Self Plus One plan or a Self and Family plan, your family deductible would be tracked here.";
        public const string HDHPSelf_One_Msg = "If you were on a Self Only plan, your individual deductible would be tracked here.";
        /// <summary>
        /// The disclaimer is a fixed sentence with no placeholders, so it is shown as is and not
        /// formatted.
        /// </summary>
        public const string Additional_Disclaimer_H_S_HDHP_EPlus = "If you choose a brand name medication when a generic is available, you will be charged the generic copay plus the difference in cost between the brand name and generic.";
        #endregion        

        #region PlanTypes
        /// <summary>
        /// Plan type names are exact strings, and comparisons against them are sensitive to spacing
        /// and case. The Elevate variants spell Medicare parts as "MCA", "MCB" and "MC A&amp;B",
        /// while the High and Standard ones use "MC A", "MC B" and "MC A &amp; B". The doubled
        /// underscore in the Elevate field names only affects the identifiers.
        /// </summary>
        public const string Family = "Family";
        public const string Self_Plus_One = "Self Plus One";
        public const string Self_Only = "Self Only";
        public const string HDHP_Option_Medical_HRA_FEHB = "HDHP Option Medical HRA FEHB";
        public const string HDHP_Option_Medical_HSA_FEHB = "HDHP Option Medical HSA FEHB";
        public const string HDHP_Option_Medical_Unknown_Reimbursement_FEHB = "HDHP Option Medical Unknown Reimbursement FEHB";
        public const string HDHP_Option_Medical_MC_A_FEHB = "HDHP Option Medical MC A FEHB";
        public const string HDHP_Option_Medical_FEHB = "HDHP Option Medical FEHB";
        public const string High_Option_Medical_FEHB = "High Option Medical FEHB";
        public const string High_Option_Medical_MC_A_B_FEHB = "High Option Medical MC A & B FEHB";
        public const string High_Option_Medical_MC_A_FEHB = "High Option Medical MC A FEHB";
        public const string High_Option_Medical_MC_B_FEHB = "High Option Medical MC B FEHB";
        public const string Standard_Option_Medical_FEHB = "Standard Option Medical FEHB";
        public const string Standard_Option_Medical_MC_A_B_FEHB = "Standard Option Medical MC A & B FEHB";
        public const string Standard_Option_Medical_MC_A_FEHB = "Standard Option Medical MC A FEHB";
        public const string Standard_Option_Medical_MC_B_FEHB = "Standard Option Medical MC B FEHB";
        public const string Elevate_Option_Medical_FEHB = "Elevate Medical Plan";
        public const string Elevate_Option_Medical_MC_A_FEHB = "Elevate Medical Plan MCA";
        public const string Elevate_Option_Medical_MC_A__B_FEHB = "Elevate Medical Plan MC A&B";
        public const string Elevate_Option_Medical_MC_B_FEHB = "Elevate Medical Plan MCB";

        /// <summary>
        /// The Elevate Plus names repeat the Elevate pattern with "Plus" inserted, so a prefix test
        /// for "Elevate Medical Plan" does not match them.
        /// </summary>
        public const string Elevate_Plus_Option_Medical_FEHB = "Elevate Plus Medical Plan";
        public const string Elevate_Plus_Option_Medical_MC_A_FEHB = "Elevate Plus Medical Plan MCA";
        public const string Elevate_Plus_Option_Medical_MC_A__B_FEHB = "Elevate Plus Medical Plan MC A&B";
        public const string Elevate_Plus_Option_Medical_MC_B_FEHB = "Elevate Plus Medical Plan MCB";

        #endregion        

        #region PlanIDs
        /// <summary>
        /// Each list holds two-letter plan codes joined by a comma and a space. A split on ','
        /// alone leaves a leading space on every entry after the first.
        /// </summary>
        public const string FehbPlanIds = "GF, SF";
        public const string ElevateElevatePlusPlanIds = "SV";
        public const string CdPlusPlanIds = "DP, SP";
        public const string FedvipPlanIds = "FD, SD";
        /// <summary>
        /// This has the same text as Elevate_Option_Medical_FEHB but is a separate constant, so
        /// each must be edited on its own.
        /// </summary>
        public const string Elevate_Option_Medical = "Elevate Medical Plan";
        #endregion

        #region ErrorMessages
        /// <summary>
        /// The WAF title and the generic title carry identical text.
        /// </summary>
        public const string WafMessageTitle = "Something's not working right";

        public const string GenericErrorMessageTitle = "Something's not working right";
        /// <summary>
        /// The message ends with "Web Event ID:" and no trailing space, so any ID appended is
        /// joined right after the colon. Paragraph breaks are written as "\n\r\n\r", a line feed
        /// then a carriage return, twice.
        /// </summary>
        public const string WafMessage = "We’re sorry, but there was an unexpected error and your mobile experience may not be optimal.\n\r\n\rIf you continue to receive this error, please contact us and make note of the following Web Event ID.\n\r\n\rWeb Event ID:";
        public const string GenericErrorMessage = "We're sorry, but there was an unexpected error.\n\r\n\rPlease try again later.";

        #endregion

        #region EventTracking
        /// <summary>
        /// These event names use capitalised words, for example "Authenticated", unlike the
        /// lowercase utm_medium values in the links above.
        /// </summary>
        public const string Authenticated = "Authenticated";
        public const string Unauthenticated = "Unauthenticated";
        public const string AboutSolrolix = "AboutSolrolix";
        public const string AboutSolrolixMedical = "AboutSolrolixMedical";
        public const string AboutSolrolixDental = "AboutSolrolixDental";
        public const string PrivacyPolicy = "PrivacyPolicy";
        public const string TermsOfUse = "TermsOfUse";
        public const string DentalCardWebLink = "DentalCardWebLink";
        public const string FindCare = "FindCare";
        #endregion

        #region Colors
        /// <summary>
        /// Color.FromHex with six hex digits yields a fully opaque colour. Several entries share
        /// one value: PrimaryColor and AccentColor, TextColor and EntryBorderLineColor,
        /// ProgressHalfColor and LogoColor.
        /// </summary>
        public static readonly Color PrimaryColor = Color.FromHex("#9C27B0");
        public static readonly Color PrimaryDarkColor = Color.FromHex("#6A037C");
        public static readonly Color LightDarkColor = Color.FromHex("#E1BEE7");
        public static readonly Color AccentColor = Color.FromHex("#9C27B0");
        public static readonly Color MainBackgroundColor = Color.FromHex("#EFEFEF");
        public static readonly Color TextColor = Color.FromHex("#3b97b6");
        public static readonly Color PlaceHolderColor = Color.FromHex("#9fc8d8");
        public static readonly Color EntryBorderLineColor = Color.FromHex("#3b97b6");
        /// <summary>
        /// All three error colours are the same pure red, so an error state changes text,
        /// placeholder and border to one colour.
        /// </summary>
        public static readonly Color ErrorTextColor = Color.FromHex("#FF0000");
        public static readonly Color ErrorPlaceHolderColor = Color.FromHex("#FF0000");
        public static readonly Color ErrorEntryBorderLineColor = Color.FromHex("#FF0000");
        public static readonly Color ProgressFullColor = Color.FromHex("#51A826");
        public static readonly Color ProgressHalfColor = Color.FromHex("#500778");
        public static readonly Color ProgressSecondaryColor = Color.FromHex("#D8D8D8");
        public static readonly Color LogoColor = Color.FromHex("#500778");
        public static readonly Color InfoBgColor = Color.FromHex("#CDCDCD");
        public static readonly Color WhiteColor = Color.FromHex("#FFFFFF");
        #endregion

        #region AccumulatorHelpText
        /// <summary>
        /// Keys are Accumulators values cast to int, and each value maps to a help body. The
        /// collection initializer calls Add for each pair, so two members with the same underlying
        /// value would throw ArgumentException during type initialisation. Reading through the
        /// indexer with a key that is absent throws KeyNotFoundException; TryGetValue avoids that.
        /// The field is not readonly, and the dictionary it holds can be changed after startup.
        /// </summary>
        public static IDictionary<int, string> AccumulatorHelpTxt = new Dictionary<int, string>
        {
            {(int) Accumulators.FamilyDeductible, "The amount you must pay out-of-pocket each year before the plan begins to pay benefits. Not all services are subject to the deductible. All individual deductible amounts apply toward the Self Plus One or Self and Family deductible; once that amount is reached, benefits become payable for all family members."},
            {(int) Accumulators.IndividualDeductible, "The amount an individual must pay out-of-pocket each year before the plan begins to pay benefits. Not all services are subject to the deductible. Once the calendar year deductible amount is satisfied for an individual, covered benefits are payable for that individual."},
            {(int) Accumulators.FamilyInNetworkOutOfPocket, "The maximum amount you will pay each year for coverage for health care services in-network. It includes copays, deductibles and coinsurance, but not premiums. Once you have reached this limit, the plan pays the remainder of your covered health care expenses for the rest of the year."},
            {(int) Accumulators.FamilyOutNetworkOutOfPocket, "The maximum amount you will pay each year for coverage out-of-network. It includes copays, deductibles and coinsurance, but not premiums. Once you have reached this limit, the plan pays the remainder of your covered health care expenses for the rest of the year."},
            {(int) Accumulators.IndividualInNetworkDeductible, "The amount an individual must pay out-of-pocket each year for in-network services before the plan begins to pay benefits. Not all services are subject to the deductible. Once the calendar year deductible amount is satisfied for an individual, covered benefits are payable for that individual. "},
            {(int) Accumulators.IndividualOutNetworkDeductible, "The amount an individual must pay out-of-pocket each year for out-of-network services before the plan begins to pay benefits. Not all services are subject to the deductible. Once the calendar year deductible amount is satisfied for an individual, covered benefits are payable for that individual. "},
            {(int) Accumulators.InNetworkFamilyMax, "The maximum amount you will pay each year for coverage in-network before the plan begins to pay benefits. Not all services are subject to the deductible. Once you have reached the limit, the plan pays the remainder of your covered health care expenses for the rest of the year."},
            {(int) Accumulators.OutNetworkFamilyMax, "The maximum amount you will pay each year for coverage out-of-network before the plan begins to pay benefits. Not all services are subject to the deductible. Once you have reached the limit, the plan pays the remainder of your covered health care expenses for the rest of the year."},
            {(int) Accumulators.InNetworkDeductible, "The amount you must pay out-of-pocket each year for in-network services before the plan begins to pay benefits. Not all services are subject to the deductible; Once the deductible amount for Self Plus One or Self and Family has been reached, benefits become payable for all members."},
            {(int) Accumulators.OutNetworkDeductible, "The amount you must pay out-of-pocket each year for out-of-network services before the plan begins to pay benefits. Not all services are subject to the deductible; Once the deductible amount for Self Plus One or Self and Family has been reached, benefits become payable for all members."}
        };
        /// <summary>
        /// The titles use the same ten keys as AccumulatorHelpTxt, so one key fetches a matching
        /// title and body from the two dictionaries. Example:
        /// (int)Accumulators.IndividualDeductible gives "Individual Deductible" here and the
        /// individual deductible paragraph there. Adding a key to one dictionary without the other
        /// makes the indexer throw for the missing half.
        /// </summary>
        public static IDictionary<int, string> AccumulatorHelpTxtTitle = new Dictionary<int, string>
        {
            {(int) Accumulators.FamilyDeductible, "Family Deductible"},
            {(int) Accumulators.IndividualDeductible, "Individual Deductible"},
            {(int) Accumulators.FamilyInNetworkOutOfPocket, "Individual In-Network Out-of-Pocket Maximum"},
            {(int) Accumulators.FamilyOutNetworkOutOfPocket, "Individual Out-of-Network Out-of-Pocket Maximum"},
            {(int) Accumulators.IndividualInNetworkDeductible, "Individual In-Network Deductible"},
            {(int) Accumulators.IndividualOutNetworkDeductible, "Individual Out-of-Network Deductible"},
            {(int) Accumulators.InNetworkFamilyMax, "Family In-Network Out-of-Pocket Maximum"},
            {(int) Accumulators.OutNetworkFamilyMax, "Family Out-of-Network Out-of-Pocket Maximum"},
            {(int) Accumulators.InNetworkDeductible, "Family In-Network Deductible"},
            {(int) Accumulators.OutNetworkDeductible, "Family Out-of-Network Deductible"}
        };

        /// <summary>
        /// These standalone title and message fields do not depend on the dictionaries.
        /// FamilyDeductibleMessage and IndividualDeductibleMessage repeat the FamilyDeductible and
        /// IndividualDeductible dictionary bodies word for word, but as separate copies, so a
        /// change to one text is not reflected in the other.
        /// </summary>
        public static readonly string ProfileInfoTitle = "Update profile information";
        public static readonly string ProfileInfoMessage = "To update your profile, please log into healthplan.example on the desktop computer.";
        public static readonly string FamilyDeductibleTitle = "Family deductible";
        public static readonly string FamilyDeductibleMessage = "The amount you must pay out-of-pocket each year before the plan begins to pay benefits. Not all services are subject to the deductible. All individual deductible amounts apply toward the Self Plus One or Self and Family deductible; once that amount is reached, benefits become payable for all family members.";
        public static readonly string IndividualDeductibleTitle = "Individual deductible";
        public static readonly string IndividualDeductibleMessage = "The amount an individual must pay out-of-pocket each year before the plan begins to pay benefits. Not all services are subject to the deductible. Once the calendar year deductible amount is satisfied for an individual, covered benefits are payable for that individual.";
        public static readonly string CalendarYearMaxTitle = "Calendar Year Maximum";
        /// <summary>
        /// The calendar-year maximum text refers to dental service classes and has no counterpart
        /// among the accumulator dictionary entries.
        /// </summary>
        public static readonly string CalendarYearMaxMessage = "Once the annual benefit maximum has been met, no additional benefits will be paid for Class A, Class B or Class C covered services for that person for that calendar year.";
        public static readonly string InNetworkTitle = "In-network out-of-pocket maximum";
        public static readonly string InNetworkMessage = "The maximum amount you will pay each year for coverage. It includes copays, deductibles and coinsurance for in-network services, but not premiums. Once you have reached this limit, the plan pays the remainder of your covered in-network health care expenses for the rest of the year.";
        public static readonly string OutOfNetworkTitle = "Out-of-network out-of-pocket maximum";
        public static readonly string OutOfNetworkMessage = "The maximum amount you will pay each year for coverage. It includes deductibles and coinsurance for out-of-network services, but not premiums. Once you have reached this limit, the plan pays the remainder of your covered out-of-network services health care expenses for the rest of the year.";
        #endregion

        #region Common
        /// <summary>
        /// The two lists join the codes from the plan-ID constants above, but are written out
        /// separately and with uneven spacing. Splitting MedicalPlanTypes on ',' yields "GF", " SF"
        /// and "SV", so only a trimmed or substring comparison treats all codes alike.
        /// DentalPlanTypes has the same mix of spaced and unspaced commas.
        /// </summary>
        public static readonly string MedicalPlanTypes = "GF, SF,SV";
        public static readonly string DentalPlanTypes = "DP, SP,FD, SD";
        /// <summary>
        /// "{0:n}" uses the current culture's default number of decimals, which is two in en-US,
        /// where 1234.5 formats as "1,234.50". "{0:C0}" shows currency with no decimals, so 1234.4
        /// becomes "$1,234" in en-US.
        /// </summary>
        public static readonly string FormatUpTo2Decimal = "{0:n}";
        public static readonly string FormatUpTo2DecimalNoCents = "{0:C0}";
        /// <summary>
        /// These are identifier strings whose text equals the field name; each one names a single
        /// stored value.
        /// </summary>
        public static readonly string RememberMyUserName = "RememberMyUserName";
        public static readonly string IsFyiVisible = "IsFyiVisible";
        public static readonly string MyUserName = "MyUserName";
        public static readonly string MyLastSharedEmail = "MyLastSharedEmail";
        public static readonly string MyLastSharedFax = "MyLastSharedFax";
        public static readonly string ShowTouchIdAlert = "ShowTouchIdAlert";
        public static readonly string IsTouchId = "IsTouchId";
        public static readonly string IsLoggedIn = "IsLoggedIn";
        public static readonly int DEFAULT_TIME_OUT = 3600;
        /// <summary>
        /// These image names are file names with an extension, resolved as app image resources by
        /// whatever control loads them.
        /// </summary>
        public static readonly string Checkbox = "checkbox.png";
        public static readonly string Checkbox_Checked = "checkbox_checked.png";
        public static readonly string PassShow = "passwordShow.png";
        public static readonly string PassHide = "passwordHide.png";
        public static readonly string CaretDown = "caret_down.png";
        public static readonly string CaretRight = "caret_right.png";

        #endregion

        #region FeedBack
        /// <summary>
        /// Feedback event names are in upper snake case with a "_selected" suffix for the contact
        /// choices, unlike the camel-case names in EventTracking.
        /// </summary>
        public static readonly string ContactUsFromLoginPage = "Contact_Us_from_LoginPage";
        public static readonly string ContactUsFromInsideSOLROLIX = "Contact_Us_from_InsideSOLROLIX";
        public static readonly string FeedbackFromInsideSOLROLIX = "Feedback_from_InsideSOLROLIX";
        public static readonly string CallUs = "CALL_US_selected";
        public static readonly string CallUs_TTY = "CALL_US_TTY_selected";
        public static readonly string EMAIL_US = "EMAIL_US_selected";
        /// <summary>
        /// The survey identifiers are plain static fields, not const or readonly, so any code can
        /// reassign them at run time. Q1 and Q2 share the same project and brand values and differ
        /// only in their intercept IDs.
        /// </summary>
        public static string Q1_INTERCEPT_ID = "YOUR_Q1_INTERCEPT_ID";
        public static string Q1_PROJECT_ID = "YOUR_PROJECT_ID";
        public static string Q1_BRAND_ID = "solrolix";
        public static string Q2_INTERCEPT_ID = "YOUR_Q2_INTERCEPT_ID";
        public static string Q2_PROJECT_ID = "YOUR_PROJECT_ID";
        public static string Q2_BRAND_ID = "solrolix";
        /// <summary>
        /// The survey link carries a fixed Q_CHL query parameter, so any further parameters must be
        /// appended with '&amp;', not '?'.
        /// </summary>
        public static string Q2_SURVEY_URL = "https://feedback.healthplan.example/jfe/form/YOUR_SURVEY_ID?Q_CHL=si_appsdk";
        #endregion
    }
}
