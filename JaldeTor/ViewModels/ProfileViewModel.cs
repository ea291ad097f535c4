/*
 * Fills a profile screen from the dashboard response cached on App: the member's name, contact
 * details, formatted address, dependents and app version. It also works out whether plan data
 * arrived. The constructor does all of this synchronously. The biometric toggle state is set
 * separately by CheckBiometricConfigurationAsync, which the page has to await. Most display
 * properties are plain auto-properties set only in the constructor, so only the toggle and
 * data-missing properties raise change notifications afterwards.
 */
using JaldeTor.Helpers;
using JaldeTor.Models;
using JaldeTor.Services;
using Plugin.Fingerprint;
using Plugin.Messaging;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace JaldeTor.ViewModels
{
	/// <summary>
	/// Preserve with AllMembers keeps the Xamarin linker from removing members that are reached
	/// only through bindings.
	/// </summary>
	[Preserve(AllMembers = true)]
    class ProfileViewModel : BaseViewModel
    {
        private readonly Page _profilePage;
        private bool _hasData, _showDataMissingMessage;
        private string _dataMissingMessage;
        private bool _biometricToggleIsEnabled;
        private bool _deviceSupportsTouchId;
        private bool _isTouchToggled;
        

        public string UserName { get; set; }

        public string UserType { get; set; }

        public string UserEmail { get; set; }

        public string UserPhone { get; set; }

        public string UserAddress { get; set; }

        public string AppVersion { get; set; }

        public string UserAuthenticationType { get; set; }

        public bool CoveredDependentsDisclaimerVisibility { get; set; }

        public CoveredDependent[] CoveredDependentList { get; set; }

        public bool IsTouchToggled
        {
            get { return _isTouchToggled; }
            set { SetProperty(ref _isTouchToggled, value); }
        }
        public bool DeviceSupportsTouchId
        {
            get { return _deviceSupportsTouchId; }
            set { SetProperty(ref _deviceSupportsTouchId, value); }
        }
        public bool HasData
        {
            get { return _hasData; }
            set { SetProperty(ref _hasData, value); }
        }
        public bool ShowDataMissingMessage 
        {
            get { return _showDataMissingMessage; }
            set { SetProperty(ref _showDataMissingMessage, value); }
        }
        public string DataMissingMessage
        {
            get { return _dataMissingMessage; }
            set { SetProperty(ref _dataMissingMessage, value); }
        }
        public bool BiometricToggleIsEnabled
        {
            get { return _biometricToggleIsEnabled; }
            set { SetProperty(ref _biometricToggleIsEnabled, value); }
        }

        public ProfileViewModel(Page profilePage)
        {
            _profilePage = profilePage;

            // Plan data counts as missing only when there is no medical plan and the dental plan
            // list is null or empty. Either kind of plan alone sets HasData to true.
            if (App.DashboardRs.MedicalPlan == null && (App.DashboardRs.DentalPlans == null || !App.DashboardRs.DentalPlans.Any()))
            {
                HasData = false;
                ShowDataMissingMessage = true;
            }
            else
            {
                HasData = true;
                ShowDataMissingMessage = false;
            }

            DataMissingMessage = "We apologize for the inconvenience. There was a problem retrieving your member and plan information. Most functionality in the app will not be available until you log out and log in again.";

            // A null MemberInformation is replaced by an empty one, so the lines below do not
            // throw. In that case UserName becomes a single space, because both name parts are
            // null.
            var memberInformation = App.DashboardRs.MemberInformation ?? new MemberInformation();

            UserName = memberInformation.FirstName + " " + memberInformation.LastName;

            UserType = "Primary";

            UserEmail = memberInformation.Email;

            UserPhone = memberInformation.MobilePhone;

            CoveredDependentsDisclaimerVisibility = false;


            // Builds the address from the non-empty parts, each followed by ", ". If Zip is
            // present it is appended last with no separator. Otherwise the trailing separator is
            // trimmed. For example, Address "A", City "C" and no State or Zip give "A, C, ", which
            // becomes "A, C". If every part is empty, UserAddress stays null.
            if (App.DashboardRs.MedicalPlan != null && App.DashboardRs.MedicalPlan.ContactAddress != null)
            {
                var contactAddress = App.DashboardRs.MedicalPlan.ContactAddress;

                if (contactAddress != null)
                {
                    if (!string.IsNullOrEmpty(contactAddress.Address))
                    { UserAddress += contactAddress.Address + ", "; }

                    if (!string.IsNullOrEmpty(contactAddress.Address2))
                    { UserAddress += contactAddress.Address2 + ", "; }

                    if (!string.IsNullOrEmpty(contactAddress.City))
                    { UserAddress += contactAddress.City + ", "; }

                    if (!string.IsNullOrEmpty(contactAddress.State))
                    { UserAddress += contactAddress.State + ", "; }

                    if (!string.IsNullOrEmpty(contactAddress.Zip))
                    { UserAddress += contactAddress.Zip; }
                    else
                    {
                        // The null-conditional keeps UserAddress null when no earlier part was
                        // added.
                        UserAddress = UserAddress?.TrimEnd(',', ' ');
                    }
                }
            }


            // The disclaimer is shown whenever the dependents list is non-null, even if it is
            // empty. Dependents are sorted by Birthdate, earliest first.
            if (App.DashboardRs.MemberInformation?.CoveredDependents != null)
            {
                CoveredDependentsDisclaimerVisibility = true;

                CoveredDependentList = App.DashboardRs.MemberInformation.CoveredDependents.OrderBy(x => x.Birthdate).ToArray();
            }

            AppVersion = $"JaldeTor v{AppInfo.VersionString} build {AppInfo.BuildString}";

            // Blocks on the async call to get the device's biometric type. The helper turns that
            // type into the name shown on the toggle label, for example "Use " followed by that
            // name.
            var authType = CrossFingerprint.Current.GetAuthenticationTypeAsync().Result;
            var authTypeName = HelperUtils.GetBioMetricAuthenticationType(authType);
            UserAuthenticationType = $"Use {authTypeName}";
        }

        /// <summary>
        /// This runs after construction and sets the three toggle-related properties through
        /// SetProperty, so the bound view updates when they change. The first availability check
        /// uses the plugin's default argument and the last one passes false explicitly.
        /// </summary>
        public async Task CheckBiometricConfigurationAsync()
        {
            // Device supports touchId fingerprinting
            DeviceSupportsTouchId = await CrossFingerprint.Current.IsAvailableAsync();

            // if user enable Touch ID allows user to log into JALDETOR
            IsTouchToggled = ApplicationPropertiesUtils.ReadProperty<bool>(AppConstants.IsTouchId);

            // available to enable or disable toggle if biometric enrolled
            BiometricToggleIsEnabled = await CrossFingerprint.Current.IsAvailableAsync(false);
        }

        public Command ProfileInfoCommand
        {
            // Shows the profile info title and message as a toast through the base-class helper.
            get { return new Command(() => { ShowToastMessage(AppConstants.ProfileInfoTitle, AppConstants.ProfileInfoMessage); }); }
        }

        public Command ClosePageCommand
        {
            // The modal pop is marshalled to the main thread because navigation has to run on the
            // UI thread.
            get { return new Command(() => { Device.BeginInvokeOnMainThread(async () => { await App.Current.MainPage.Navigation.PopModalAsync();}); }); }
        }
    }
}
