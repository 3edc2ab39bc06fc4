// Resource names the app uses that Resource.Designer.cs lacks (generated; values stay as written).
namespace fitness_android
{
	public partial class Resource
	{
		public partial class Color
		{
			/// <summary>
			/// Nested classes of this partial Resource merge with the same-named classes elsewhere
			/// in the partial type, so a name defined twice would not compile. Being const, each
			/// value is copied into the code that uses it when that code is compiled. Inside
			/// Resource, the nested Color, Menu and String hide the same-named outer types, so code
			/// inside Resource needs the string keyword or System.String.
			/// </summary>
			public const int FitnessCarbonDark = 2131034152;
		}

		public partial class Drawable
		{
			/// <summary>
			/// Drawable ids are used where Android expects an image resource id. Within this class
			/// each name's value is one more than the one before, in the order listed.
			/// </summary>
			public const int ActionBar = 2130837628;
			public const int ActionBarPause = 2130837629;
			public const int ActionBarPlay = 2130837630;
			public const int activity = 2130837631;
			public const int drawer_shadow = 2130837632;
			public const int food = 2130837633;
			public const int ic_drawer = 2130837634;
			public const int play = 2130837635;
			public const int shadow_blue = 2130837636;
			public const int shadow_orange = 2130837637;
			public const int shadow_purple = 2130837638;
			public const int trophy = 2130837639;
		}

		public partial class Id
		{
			/// <summary>
			/// View ids, the ints that FindViewById&lt;T&gt; takes. Names are listed in ordinal
			/// order, with uppercase before lowercase. Values rise with that order from 2130968805
			/// to 2130968953, and 2130968818 is not among them.
			/// </summary>
			public const int BackButton = 2130968805;
			public const int Circuit = 2130968806;
			public const int CloseButton = 2130968807;
			public const int DocumentView = 2130968808;
			public const int EditSectionData = 2130968809;
			public const int EditSectionLabel = 2130968810;
			public const int ForwardButton = 2130968811;
			public const int FragmentContainer = 2130968812;
			public const int FragmentFrame = 2130968813;
			public const int LoginEmailFragEmailLayout = 2130968814;
			public const int LoginEmailFragForgotPasswordBtn = 2130968815;
			public const int LoginEmailFragOKBtn = 2130968816;
			public const int LoginEmailFragPasswordLayout = 2130968817;
			public const int MovementTimer = 2130968819;
			public const int MovementTimerMinimalHUD = 2130968820;
			public const int OverviewCellDetail = 2130968821;
			public const int OverviewCellReps = 2130968822;
			public const int OverviewCellTitle = 2130968823;
			public const int PlayButton = 2130968824;
			public const int SoundButton = 2130968825;
			public const int TotalTimer = 2130968826;
			public const int VideoContainer = 2130968827;
			public const int WorkoutDownloadingOverlay = 2130968828;
			public const int WorkoutDownloadingText = 2130968829;
			public const int WorkoutHudTopContainer = 2130968830;
			public const int WorkoutMeterBase = 2130968831;
			public const int WorkoutMeterBaseline = 2130968832;
			public const int WorkoutMeterLayout = 2130968833;
			public const int WorkoutMeterTop = 2130968834;
			public const int WorkoutOverviewTitle = 2130968835;
			public const int WorkoutTabResetWorkoutHeaderButton = 2130968836;
			public const int WorkoutTabStartWorkoutButton = 2130968837;
			public const int WorkoutTabStartWorkoutOverviewButton = 2130968838;
			public const int WorkoutTabUpgradeButton = 2130968839;
			public const int WorkoutTabWorkoutNumber = 2130968840;
			public const int WorkoutTabWorkoutRemainingTime = 2130968841;
			public const int WorkoutTopContainer = 2130968842;
			/// <summary>
			/// Lowercase names continue the same sequence of values after the uppercase ones.
			/// </summary>
			public const int achievement_title = 2130968843;
			public const int achievement_value = 2130968844;
			public const int achievements_button = 2130968845;
			public const int achievements_list = 2130968846;
			public const int backPicBtn = 2130968847;
			public const int bt_workout_selector = 2130968848;
			public const int btnManageSubscriptions = 2130968849;
			public const int btnResetCurrentProgram = 2130968850;
			public const int btnResetPassword = 2130968851;
			public const int btn_workoutpulse_choice_1 = 2130968852;
			public const int btn_workoutpulse_choice_2 = 2130968853;
			public const int btn_workoutpulse_choice_3 = 2130968854;
			public const int cellHeaderText = 2130968855;
			public const int dataLayout = 2130968856;
			public const int day_text = 2130968857;
			public const int devVersionLabel = 2130968858;
			public const int doneButton = 2130968859;
			public const int drawer_layout = 2130968860;
			public const int easyButton = 2130968861;
			public const int fbLoginBtn = 2130968862;
			public const int fitness_login_container = 2130968863;
			public const int foodCellText = 2130968864;
			public const int foodDocEmailToSelfButton = 2130968865;
			public const int foodHomeGuidelines = 2130968866;
			public const int foodHomeHomework = 2130968867;
			public const int foodHomeVideos = 2130968868;
			public const int forgotpasswordEmailEntry = 2130968869;
			public const int frontPicBtn = 2130968870;
			public const int goalWaistLbl = 2130968871;
			public const int goalWeightLbl = 2130968872;
			public const int goalsBtn = 2130968873;
			public const int goalsDateLabel = 2130968874;
			public const int goalsNoLogsFoundLayout = 2130968875;
			public const int graphDataLayout = 2130968876;
			public const int graphEndDateLbl = 2130968877;
			public const int graphStartDateLbl = 2130968878;
			public const int graphView = 2130968879;
			public const int graphWaistEndLbl = 2130968880;
			public const int graphWaistStartLbl = 2130968881;
			public const int graphWeightEndLbl = 2130968882;
			public const int graphWeightStartLbl = 2130968883;
			public const int hardButton = 2130968884;
			public const int iapProductsLayout = 2130968885;
			public const int info_power_body = 2130968886;
			public const int intro_content = 2130968887;
			public const int intro_instruction_text = 2130968888;
			public const int intro_text = 2130968889;
			public const int intro_title = 2130968890;
			public const int label = 2130968891;
			public const int lbsLabel = 2130968892;
			public const int leftArrow = 2130968893;
			public const int left_drawer = 2130968894;
			public const int legalDisclaimerWebView = 2130968895;
			public const int linearLayoutFoodCategory = 2130968896;
			public const int linearLayoutFoodCategoryHomework = 2130968897;
			public const int linearLayoutFoodCategoryOther = 2130968898;
			public const int linearLayoutFoodCategoryWorkout = 2130968899;
			public const int loadingLayout = 2130968900;
			public const int loadingOverlayText = 2130968901;
			public const int loadingProgress = 2130968902;
			public const int menu_workout_start = 2130968903;
			public const int monthBtn = 2130968904;
			public const int movementName = 2130968905;
			public const int nextMenuItem = 2130968906;
			public const int next_workout_text = 2130968907;
			public const int prevWorkoutsList = 2130968908;
			public const int product_priceView = 2130968909;
			public const int product_titleView = 2130968910;
			public const int registerBtn = 2130968911;
			public const int repsEntry = 2130968912;
			public const int repsSecondsLabel = 2130968913;
			public const int restore_button = 2130968914;
			public const int rightArrow = 2130968915;
			public const int seekBarVolume = 2130968916;
			public const int settingAudioTitle = 2130968917;
			public const int settingCheckBox = 2130968918;
			public const int settingText = 2130968919;
			public const int settingTitle = 2130968920;
			public const int settingsTitleText = 2130968921;
			public const int settingsUserTitle = 2130968922;
			public const int sidePicBtn = 2130968923;
			public const int streak_content = 2130968924;
			public const int textIntro = 2130968925;
			public const int trainer_text = 2130968926;
			public const int tv_achievementSummary = 2130968927;
			public const int tv_fittestSectionTitle = 2130968928;
			public const int tv_improvements_header = 2130968929;
			public const int updated_info_text = 2130968930;
			public const int viewEmail = 2130968931;
			public const int viewEnableSound = 2130968932;
			public const int viewFitnessLevel = 2130968933;
			public const int viewGender = 2130968934;
			public const int viewMinimumRest = 2130968935;
			public const int viewMinimumWarmupRest = 2130968936;
			public const int viewSubscriptionExpires = 2130968937;
			public const int viewUnits = 2130968938;
			public const int viewUsername = 2130968939;
			public const int waistBtn = 2130968940;
			public const int webView1 = 2130968941;
			public const int weekBtn = 2130968942;
			public const int weightBtn = 2130968943;
			public const int weightEntry = 2130968944;
			public const int weightLabel = 2130968945;
			public const int workoutSummaryList = 2130968946;
			public const int workoutVideoView = 2130968947;
			public const int workout_rest_exercise_title = 2130968948;
			public const int workout_rest_tip_table = 2130968949;
			public const int workout_rest_title = 2130968950;
			public const int workout_title = 2130968951;
			public const int workouts_button = 2130968952;
			public const int yearBtn = 2130968953;
		}

		public partial class Layout
		{
			/// <summary>
			/// Layout ids, passed to SetContentView or LayoutInflater.Inflate.
			/// FBWebViewAuthActivity uses FBWebViewAuth from this list. Values run one apart from
			/// 2130903106 to 2130903138.
			/// </summary>
			public const int FBWebViewAuth = 2130903106;
			public const int FoodCategoryView = 2130903107;
			public const int FoodGuidelinesView = 2130903108;
			public const int FoodHomeTextCell = 2130903109;
			public const int FoodHomeView = 2130903110;
			public const int FoodHomeworkView = 2130903111;
			public const int HomeFragment = 2130903112;
			public const int LegalDisclaimerView = 2130903113;
			public const int LoginEmailFragment = 2130903114;
			public const int PrevWorkoutsView = 2130903115;
			public const int ProductCell = 2130903116;
			public const int RegisterEmailFragment = 2130903117;
			public const int TextCellView = 2130903118;
			public const int WaterView = 2130903119;
			public const int WorkoutActionBar = 2130903120;
			public const int WorkoutOverviewCell = 2130903121;
			public const int WorkoutSummaryView = 2130903122;
			public const int WorkoutTabHeader = 2130903123;
			/// <summary>
			/// Lowercase layout names follow the uppercase ones here too, with values continuing
			/// the same sequence.
			/// </summary>
			public const int achievements_fragment = 2130903124;
			public const int documentView = 2130903125;
			public const int fitness_login_activity = 2130903126;
			public const int fitnesspulse_fragment = 2130903127;
			public const int forgotpassword = 2130903128;
			public const int fragment_data_entry = 2130903129;
			public const int fragment_login = 2130903130;
			public const int goalsfragment = 2130903131;
			public const int homeachievements_fragment = 2130903132;
			public const int homeachievements_listitem = 2130903133;
			public const int iapView = 2130903134;
			public const int info_power_cell = 2130903135;
			public const int settings = 2130903136;
			public const int workoutView = 2130903137;
			public const int workout_info_rest = 2130903138;
		}

		public partial class Menu
		{
			/// <summary>
			/// Menu ids are passed to a MenuInflater. The four values are consecutive.
			/// </summary>
			public const int NextMenu = 2131492869;
			public const int StartWorkout = 2131492870;
			public const int foodDocumentMenu = 2131492871;
			public const int main = 2131492872;
		}

		public partial class String
		{
			/// <summary>
			/// String ids, looked up through the context's GetString. The two values are
			/// consecutive.
			/// </summary>
			public const int drawer_closed = 2131361843;
			public const int drawer_open = 2131361844;
		}
	}
}
