// Xamarin's generated R of the app: one id for each resource name under Resources/.
namespace MobiWinLoco
{
    public partial class Resource
    {
        public partial class Color
        {
            public const int bmsAccentColor = 0x7f050000;
        }
        public partial class Drawable
        {
            public const int BluesignNotification = 0x7f070000;
            public const int error = 0x7f070001;
            public const int ic_launcher = 0x7f070002;
            public const int ic_warning_sign = 0x7f070003;
            public const int IconWithLettering = 0x7f070004;
            public const int notification = 0x7f070005;
        }
        public partial class Id
        {
            public const int BtnNo = 0x7f080000;
            public const int btnStatus1 = 0x7f080001;
            public const int btnStatus2 = 0x7f080002;
            public const int btnStatus3 = 0x7f080003;
            public const int btnStatus4 = 0x7f080004;
            public const int btnStatus5 = 0x7f080005;
            public const int btnStatus6 = 0x7f080006;
            public const int BtnYes = 0x7f080007;
            public const int customer_code = 0x7f080008;
            public const int email_sign_in_button = 0x7f080009;
            public const int etAmount = 0x7f08000a;
            public const int etMaxLoad = 0x7f08000b;
            public const int lblMessage = 0x7f08000c;
            public const int lblTitle = 0x7f08000d;
            public const int login_form = 0x7f08000e;
            public const int login_progress = 0x7f08000f;
            public const int login_status_message = 0x7f080010;
            public const int lvDepotDistributor = 0x7f080011;
            public const int menuLogFile = 0x7f080012;
            public const int menuLogFileSendEmail = 0x7f080013;
            public const int menuLogOut = 0x7f080014;
            public const int spLoginCredentials = 0x7f080015;
            public const int spMaterial = 0x7f080016;
            public const int spProject = 0x7f080017;
            public const int textView1 = 0x7f080018;
            public const int toolbar = 0x7f080019;
            public const int tvAmount = 0x7f08001a;
            public const int tvAmountUnit2 = 0x7f08001b;
            public const int tvMaterial = 0x7f08001c;
            public const int tvMaxAmount = 0x7f08001d;
            public const int tvStatus = 0x7f08001e;
            public const int tvWarningMessage = 0x7f08001f;
            public const int vehicle_number = 0x7f080020;
        }
        public partial class Layout
        {
            public const int ActivityLogFile = 0x7f0b0000;
            public const int ActivityLogin = 0x7f0b0001;
            public const int ActivityMain = 0x7f0b0002;
            public const int dialog_material = 0x7f0b0003;
            public const int dialog_material_confirm = 0x7f0b0004;
            public const int dialog_material_new = 0x7f0b0005;
            public const int dialog_selectdepot = 0x7f0b0006;
            public const int status_alert_dialog = 0x7f0b0007;
        }
        public partial class Menu
        {
            public const int activity_logfile = 0x7f0c0000;
            public const int activity_main = 0x7f0c0001;
        }
        public partial class Raw
        {
            public const int BSSoundEffect = 0x7f0e0000;
            public const int siren = 0x7f0e0001;
        }
        public partial class String
        {
            public const int action_sign_in = 0x7f0f0000;
            public const int amount = 0x7f0f0001;
            public const int app_name = 0x7f0f0002;
            public const int confirm_material_load = 0x7f0f0003;
            public const int log_file = 0x7f0f0004;
            public const int log_out = 0x7f0f0005;
            public const int log_out_question = 0x7f0f0006;
            public const int login_progress_signing_in = 0x7f0f0007;
            public const int max_load = 0x7f0f0008;
            public const int notificationLogActive = 0x7f0f0009;
            public const int notificationNoGPSSignal = 0x7f0f000a;
            public const int project = 0x7f0f000b;
            public const int projects_not_loaded = 0x7f0f000c;
            public const int prompt_customer_code = 0x7f0f000d;
            public const int prompt_vehicle_number = 0x7f0f000e;
            public const int send_email = 0x7f0f000f;
            public const int unit_tonnes = 0x7f0f0010;
            public const int unloading_type = 0x7f0f0011;
        }
        public partial class Style
        {
            public const int Splash = 0x7f100000;
        }
    }
}
