#pragma warning disable 1591

namespace Pelnenix.VelneVel.Droid {
	
	
	public partial class Resource {
		
		public class Id {
			
			// aapt resource value: 0x7f090032
			public const int ALT = 2131296306;
			
			// aapt resource value: 0x7f090033
			public const int CTRL = 2131296307;
			
			// aapt resource value: 0x7f090034
			public const int FUNCTION = 2131296308;
			
			// aapt resource value: 0x7f090035
			public const int META = 2131296309;
			
			// aapt resource value: 0x7f090036
			public const int SHIFT = 2131296310;
			
			// aapt resource value: 0x7f090037
			public const int SYM = 2131296311;
			
			// aapt resource value: 0x7f0900ee
			public const int action0 = 2131296494;
			
			// aapt resource value: 0x7f09008c
			public const int action_bar = 2131296396;
			
			// aapt resource value: 0x7f090001
			public const int action_bar_activity_content = 2131296257;
			
			// aapt resource value: 0x7f09008b
			public const int action_bar_container = 2131296395;
			
			// aapt resource value: 0x7f090087
			public const int action_bar_root = 2131296391;
			
			// aapt resource value: 0x7f090002
			public const int action_bar_spinner = 2131296258;
			
			// aapt resource value: 0x7f09006c
			public const int action_bar_subtitle = 2131296364;
			
			// aapt resource value: 0x7f09006b
			public const int action_bar_title = 2131296363;
			
			// aapt resource value: 0x7f0900eb
			public const int action_container = 2131296491;
			
			// aapt resource value: 0x7f09008d
			public const int action_context_bar = 2131296397;
			
			// aapt resource value: 0x7f0900f2
			public const int action_divider = 2131296498;
			
			// aapt resource value: 0x7f0900ec
			public const int action_image = 2131296492;
			
			// aapt resource value: 0x7f090003
			public const int action_menu_divider = 2131296259;
			
			// aapt resource value: 0x7f090004
			public const int action_menu_presenter = 2131296260;
			
			// aapt resource value: 0x7f090089
			public const int action_mode_bar = 2131296393;
			
			// aapt resource value: 0x7f090088
			public const int action_mode_bar_stub = 2131296392;
			
			// aapt resource value: 0x7f09006d
			public const int action_mode_close_button = 2131296365;
			
			// aapt resource value: 0x7f0900ed
			public const int action_text = 2131296493;
			
			// aapt resource value: 0x7f0900fb
			public const int actions = 2131296507;
			
			// aapt resource value: 0x7f09006e
			public const int activity_chooser_view_content = 2131296366;
			
			// aapt resource value: 0x7f090027
			public const int add = 2131296295;
			
			// aapt resource value: 0x7f090118
			public const int addText = 2131296536;
			
			// aapt resource value: 0x7f090080
			public const int alertTitle = 2131296384;
			
			// aapt resource value: 0x7f090052
			public const int all = 2131296338;
			
			// aapt resource value: 0x7f090038
			public const int always = 2131296312;
			
			// aapt resource value: 0x7f0900a7
			public const int annotationLayout = 2131296423;
			
			// aapt resource value: 0x7f090113
			public const int arrow = 2131296531;
			
			// aapt resource value: 0x7f09009c
			public const int arrowColor = 2131296412;
			
			// aapt resource value: 0x7f090114
			public const int arrowLayout = 2131296532;
			
			// aapt resource value: 0x7f090056
			public const int async = 2131296342;
			
			// aapt resource value: 0x7f090044
			public const int auto = 2131296324;
			
			// aapt resource value: 0x7f0900a4
			public const int axisLayout = 2131296420;
			
			// aapt resource value: 0x7f090124
			public const int backBtn = 2131296548;
			
			// aapt resource value: 0x7f090123
			public const int backBtnLayout = 2131296547;
			
			// aapt resource value: 0x7f09002f
			public const int beginning = 2131296303;
			
			// aapt resource value: 0x7f090057
			public const int blocking = 2131296343;
			
			// aapt resource value: 0x7f090066
			public const int border = 2131296358;
			
			// aapt resource value: 0x7f09003d
			public const int bottom = 2131296317;
			
			// aapt resource value: 0x7f090102
			public const int bottom_labels = 2131296514;
			
			// aapt resource value: 0x7f090073
			public const int buttonPanel = 2131296371;
			
			// aapt resource value: 0x7f0900ef
			public const int cancel_action = 2131296495;
			
			// aapt resource value: 0x7f090045
			public const int center = 2131296325;
			
			// aapt resource value: 0x7f090046
			public const int center_horizontal = 2131296326;
			
			// aapt resource value: 0x7f090047
			public const int center_vertical = 2131296327;
			
			// aapt resource value: 0x7f0900a6
			public const int chartBehaviorLayout = 2131296422;
			
			// aapt resource value: 0x7f0900aa
			public const int chartLegendScrollView = 2131296426;
			
			// aapt resource value: 0x7f090083
			public const int checkbox = 2131296387;
			
			// aapt resource value: 0x7f090063
			public const int @checked = 2131296355;
			
			// aapt resource value: 0x7f0900f7
			public const int chronometer = 2131296503;
			
			// aapt resource value: 0x7f090111
			public const int circle = 2131296529;
			
			// aapt resource value: 0x7f090112
			public const int circleLayout = 2131296530;
			
			// aapt resource value: 0x7f09004e
			public const int clip_horizontal = 2131296334;
			
			// aapt resource value: 0x7f09004f
			public const int clip_vertical = 2131296335;
			
			// aapt resource value: 0x7f090039
			public const int collapseActionView = 2131296313;
			
			// aapt resource value: 0x7f090106
			public const int color = 2131296518;
			
			// aapt resource value: 0x7f0900af
			public const int colorLayout = 2131296431;
			
			// aapt resource value: 0x7f09005f
			public const int compute = 2131296351;
			
			// aapt resource value: 0x7f0900b3
			public const int container = 2131296435;
			
			// aapt resource value: 0x7f090103
			public const int content = 2131296515;
			
			// aapt resource value: 0x7f090076
			public const int contentPanel = 2131296374;
			
			// aapt resource value: 0x7f0900b4
			public const int coordinator = 2131296436;
			
			// aapt resource value: 0x7f090129
			public const int crop = 2131296553;
			
			// aapt resource value: 0x7f09012a
			public const int cropLayout = 2131296554;
			
			// aapt resource value: 0x7f09007d
			public const int custom = 2131296381;
			
			// aapt resource value: 0x7f09007c
			public const int customPanel = 2131296380;
			
			// aapt resource value: 0x7f0900a2
			public const int dataMarkerLayout = 2131296418;
			
			// aapt resource value: 0x7f09005d
			public const int decimalMode = 2131296349;
			
			// aapt resource value: 0x7f09008a
			public const int decor_content_parent = 2131296394;
			
			// aapt resource value: 0x7f090070
			public const int default_activity_button = 2131296368;
			
			// aapt resource value: 0x7f09011f
			public const int delete = 2131296543;
			
			// aapt resource value: 0x7f09011e
			public const int deleteLayout = 2131296542;
			
			// aapt resource value: 0x7f0900b6
			public const int design_bottom_sheet = 2131296438;
			
			// aapt resource value: 0x7f0900bd
			public const int design_menu_item_action_area = 2131296445;
			
			// aapt resource value: 0x7f0900bc
			public const int design_menu_item_action_area_stub = 2131296444;
			
			// aapt resource value: 0x7f0900bb
			public const int design_menu_item_text = 2131296443;
			
			// aapt resource value: 0x7f0900ba
			public const int design_navigation_view = 2131296442;
			
			// aapt resource value: 0x7f090020
			public const int disableHome = 2131296288;
			
			// aapt resource value: 0x7f09005e
			public const int doubleMode = 2131296350;
			
			// aapt resource value: 0x7f09008e
			public const int edit_query = 2131296398;
			
			// aapt resource value: 0x7f090030
			public const int end = 2131296304;
			
			// aapt resource value: 0x7f0900fd
			public const int end_padder = 2131296509;
			
			// aapt resource value: 0x7f09003f
			public const int enterAlways = 2131296319;
			
			// aapt resource value: 0x7f090040
			public const int enterAlwaysCollapsed = 2131296320;
			
			// aapt resource value: 0x7f09005a
			public const int exact = 2131296346;
			
			// aapt resource value: 0x7f090041
			public const int exitUntilCollapsed = 2131296321;
			
			// aapt resource value: 0x7f09006f
			public const int expand_activities_button = 2131296367;
			
			// aapt resource value: 0x7f090082
			public const int expanded_menu = 2131296386;
			
			// aapt resource value: 0x7f090050
			public const int fill = 2131296336;
			
			// aapt resource value: 0x7f09010c
			public const int fillText = 2131296524;
			
			// aapt resource value: 0x7f090051
			public const int fill_horizontal = 2131296337;
			
			// aapt resource value: 0x7f090048
			public const int fill_vertical = 2131296328;
			
			// aapt resource value: 0x7f09010b
			public const int filllayout = 2131296523;
			
			// aapt resource value: 0x7f09011b
			public const int five = 2131296539;
			
			// aapt resource value: 0x7f090054
			public const int @fixed = 2131296340;
			
			// aapt resource value: 0x7f09012d
			public const int flip = 2131296557;
			
			// aapt resource value: 0x7f09012e
			public const int flipLayout = 2131296558;
			
			// aapt resource value: 0x7f090126
			public const int footerScrollView = 2131296550;
			
			// aapt resource value: 0x7f090058
			public const int forever = 2131296344;
			
			// aapt resource value: 0x7f09000a
			public const int ghost_view = 2131296266;
			
			// aapt resource value: 0x7f09009f
			public const int gridLineLayout = 2131296415;
			
			// aapt resource value: 0x7f090104
			public const int gridLinesLayout = 2131296516;
			
			// aapt resource value: 0x7f09005b
			public const int half = 2131296347;
			
			// aapt resource value: 0x7f0900c1
			public const int headerLayout = 2131296449;
			
			// aapt resource value: 0x7f0900c3
			public const int headerScrollView = 2131296451;
			
			// aapt resource value: 0x7f090005
			public const int home = 2131296261;
			
			// aapt resource value: 0x7f090021
			public const int homeAsUp = 2131296289;
			
			// aapt resource value: 0x7f090069
			public const int horizontal = 2131296361;
			
			// aapt resource value: 0x7f0900b0
			public const int horizontalScroll = 2131296432;
			
			// aapt resource value: 0x7f090072
			public const int icon = 2131296370;
			
			// aapt resource value: 0x7f0900ad
			public const int iconView = 2131296429;
			
			// aapt resource value: 0x7f0900fc
			public const int icon_group = 2131296508;
			
			// aapt resource value: 0x7f0900c0
			public const int ie_newfillText = 2131296448;
			
			// aapt resource value: 0x7f09003a
			public const int ifRoom = 2131296314;
			
			// aapt resource value: 0x7f090067
			public const int image = 2131296359;
			
			// aapt resource value: 0x7f0900cb
			public const int imageHolder = 2131296459;
			
			// aapt resource value: 0x7f0900ca
			public const int imageLayout = 2131296458;
			
			// aapt resource value: 0x7f0900cc
			public const int imageView = 2131296460;
			
			// aapt resource value: 0x7f090068
			public const int imagewithtext = 2131296360;
			
			// aapt resource value: 0x7f090064
			public const int indeterminate = 2131296356;
			
			// aapt resource value: 0x7f0900c9
			public const int indicator = 2131296457;
			
			// aapt resource value: 0x7f0900f8
			public const int info = 2131296504;
			
			// aapt resource value: 0x7f090059
			public const int italic = 2131296345;
			
			// aapt resource value: 0x7f090000
			public const int item_touch_helper_previous_elevation = 2131296256;
			
			// aapt resource value: 0x7f0900ae
			public const int label = 2131296430;
			
			// aapt resource value: 0x7f0900b2
			public const int largeLabel = 2131296434;
			
			// aapt resource value: 0x7f090049
			public const int left = 2131296329;
			
			// aapt resource value: 0x7f0900a9
			public const int legendHeader = 2131296425;
			
			// aapt resource value: 0x7f0900ac
			public const int legendItemsLayout = 2131296428;
			
			// aapt resource value: 0x7f0900a5
			public const int legendLayout = 2131296421;
			
			// aapt resource value: 0x7f0900ab
			public const int legendScrollView = 2131296427;
			
			// aapt resource value: 0x7f0900a8
			public const int legendViewGroup = 2131296424;
			
			// aapt resource value: 0x7f090017
			public const int line1 = 2131296279;
			
			// aapt resource value: 0x7f090018
			public const int line3 = 2131296280;
			
			// aapt resource value: 0x7f09001d
			public const int listMode = 2131296285;
			
			// aapt resource value: 0x7f090071
			public const int list_item = 2131296369;
			
			// aapt resource value: 0x7f0900cf
			public const int loadingImage = 2131296463;
			
			// aapt resource value: 0x7f0900cd
			public const int loadingProgressBar = 2131296461;
			
			// aapt resource value: 0x7f0900d0
			public const int loadingProgressWheel = 2131296464;
			
			// aapt resource value: 0x7f090122
			public const int mainLayout = 2131296546;
			
			// aapt resource value: 0x7f090130
			public const int masked = 2131296560;
			
			// aapt resource value: 0x7f0900f1
			public const int media_actions = 2131296497;
			
			// aapt resource value: 0x7f090127
			public const int message = 2131296551;
			
			// aapt resource value: 0x7f090031
			public const int middle = 2131296305;
			
			// aapt resource value: 0x7f090053
			public const int mini = 2131296339;
			
			// aapt resource value: 0x7f0900dd
			public const int mr_art = 2131296477;
			
			// aapt resource value: 0x7f0900d2
			public const int mr_chooser_list = 2131296466;
			
			// aapt resource value: 0x7f0900d5
			public const int mr_chooser_route_desc = 2131296469;
			
			// aapt resource value: 0x7f0900d3
			public const int mr_chooser_route_icon = 2131296467;
			
			// aapt resource value: 0x7f0900d4
			public const int mr_chooser_route_name = 2131296468;
			
			// aapt resource value: 0x7f0900d1
			public const int mr_chooser_title = 2131296465;
			
			// aapt resource value: 0x7f0900da
			public const int mr_close = 2131296474;
			
			// aapt resource value: 0x7f0900e0
			public const int mr_control_divider = 2131296480;
			
			// aapt resource value: 0x7f0900e6
			public const int mr_control_playback_ctrl = 2131296486;
			
			// aapt resource value: 0x7f0900e9
			public const int mr_control_subtitle = 2131296489;
			
			// aapt resource value: 0x7f0900e8
			public const int mr_control_title = 2131296488;
			
			// aapt resource value: 0x7f0900e7
			public const int mr_control_title_container = 2131296487;
			
			// aapt resource value: 0x7f0900db
			public const int mr_custom_control = 2131296475;
			
			// aapt resource value: 0x7f0900dc
			public const int mr_default_control = 2131296476;
			
			// aapt resource value: 0x7f0900d7
			public const int mr_dialog_area = 2131296471;
			
			// aapt resource value: 0x7f0900d6
			public const int mr_expandable_area = 2131296470;
			
			// aapt resource value: 0x7f0900ea
			public const int mr_group_expand_collapse = 2131296490;
			
			// aapt resource value: 0x7f0900de
			public const int mr_media_main_control = 2131296478;
			
			// aapt resource value: 0x7f0900d9
			public const int mr_name = 2131296473;
			
			// aapt resource value: 0x7f0900df
			public const int mr_playback_control = 2131296479;
			
			// aapt resource value: 0x7f0900d8
			public const int mr_title_bar = 2131296472;
			
			// aapt resource value: 0x7f0900e1
			public const int mr_volume_control = 2131296481;
			
			// aapt resource value: 0x7f0900e2
			public const int mr_volume_group_list = 2131296482;
			
			// aapt resource value: 0x7f0900e4
			public const int mr_volume_item_icon = 2131296484;
			
			// aapt resource value: 0x7f0900e5
			public const int mr_volume_slider = 2131296485;
			
			// aapt resource value: 0x7f090028
			public const int multiply = 2131296296;
			
			// aapt resource value: 0x7f0900b9
			public const int navigation_header_container = 2131296441;
			
			// aapt resource value: 0x7f09003b
			public const int never = 2131296315;
			
			// aapt resource value: 0x7f0900bf
			public const int newfill = 2131296447;
			
			// aapt resource value: 0x7f0900c7
			public const int next = 2131296455;
			
			// aapt resource value: 0x7f0900c8
			public const int nextArrow = 2131296456;
			
			// aapt resource value: 0x7f090022
			public const int none = 2131296290;
			
			// aapt resource value: 0x7f09001e
			public const int normal = 2131296286;
			
			// aapt resource value: 0x7f0900fa
			public const int notification_background = 2131296506;
			
			// aapt resource value: 0x7f0900f4
			public const int notification_main_column = 2131296500;
			
			// aapt resource value: 0x7f0900f3
			public const int notification_main_column_container = 2131296499;
			
			// aapt resource value: 0x7f090061
			public const int onKeyFocus = 2131296353;
			
			// aapt resource value: 0x7f090062
			public const int onLostFocus = 2131296354;
			
			// aapt resource value: 0x7f0900fe
			public const int opacityslider = 2131296510;
			
			// aapt resource value: 0x7f090109
			public const int outline = 2131296521;
			
			// aapt resource value: 0x7f09010a
			public const int outlineText = 2131296522;
			
			// aapt resource value: 0x7f090108
			public const int outlinelayout = 2131296520;
			
			// aapt resource value: 0x7f0900c4
			public const int pager = 2131296452;
			
			// aapt resource value: 0x7f09004c
			public const int parallax = 2131296332;
			
			// aapt resource value: 0x7f090075
			public const int parentPanel = 2131296373;
			
			// aapt resource value: 0x7f09000b
			public const int parent_matrix = 2131296267;
			
			// aapt resource value: 0x7f090100
			public const int pathColors = 2131296512;
			
			// aapt resource value: 0x7f0900ff
			public const int pathLayout = 2131296511;
			
			// aapt resource value: 0x7f09004d
			public const int pin = 2131296333;
			
			// aapt resource value: 0x7f0900c5
			public const int prev = 2131296453;
			
			// aapt resource value: 0x7f0900c6
			public const int prevArrow = 2131296454;
			
			// aapt resource value: 0x7f090006
			public const int progress_circular = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int progress_horizontal = 2131296263;
			
			// aapt resource value: 0x7f090085
			public const int radio = 2131296389;
			
			// aapt resource value: 0x7f090110
			public const int rectLayout = 2131296528;
			
			// aapt resource value: 0x7f09010f
			public const int rectangle = 2131296527;
			
			// aapt resource value: 0x7f09004a
			public const int right = 2131296330;
			
			// aapt resource value: 0x7f0900f9
			public const int right_icon = 2131296505;
			
			// aapt resource value: 0x7f0900f5
			public const int right_side = 2131296501;
			
			// aapt resource value: 0x7f09009d
			public const int rootLayout = 2131296413;
			
			// aapt resource value: 0x7f09012b
			public const int rotate = 2131296555;
			
			// aapt resource value: 0x7f09012c
			public const int rotateLayout = 2131296556;
			
			// aapt resource value: 0x7f09000c
			public const int save_image_matrix = 2131296268;
			
			// aapt resource value: 0x7f09000d
			public const int save_non_transition_alpha = 2131296269;
			
			// aapt resource value: 0x7f09000e
			public const int save_scale_type = 2131296270;
			
			// aapt resource value: 0x7f090029
			public const int screen = 2131296297;
			
			// aapt resource value: 0x7f090042
			public const int scroll = 2131296322;
			
			// aapt resource value: 0x7f09007b
			public const int scrollIndicatorDown = 2131296379;
			
			// aapt resource value: 0x7f090077
			public const int scrollIndicatorUp = 2131296375;
			
			// aapt resource value: 0x7f090078
			public const int scrollView = 2131296376;
			
			// aapt resource value: 0x7f090055
			public const int scrollable = 2131296341;
			
			// aapt resource value: 0x7f090090
			public const int search_badge = 2131296400;
			
			// aapt resource value: 0x7f09008f
			public const int search_bar = 2131296399;
			
			// aapt resource value: 0x7f090091
			public const int search_button = 2131296401;
			
			// aapt resource value: 0x7f090096
			public const int search_close_btn = 2131296406;
			
			// aapt resource value: 0x7f090092
			public const int search_edit_frame = 2131296402;
			
			// aapt resource value: 0x7f090098
			public const int search_go_btn = 2131296408;
			
			// aapt resource value: 0x7f090093
			public const int search_mag_icon = 2131296403;
			
			// aapt resource value: 0x7f090094
			public const int search_plate = 2131296404;
			
			// aapt resource value: 0x7f090095
			public const int search_src_text = 2131296405;
			
			// aapt resource value: 0x7f090099
			public const int search_voice_btn = 2131296409;
			
			// aapt resource value: 0x7f09009a
			public const int select_dialog_listview = 2131296410;
			
			// aapt resource value: 0x7f090125
			public const int seperator = 2131296549;
			
			// aapt resource value: 0x7f0900a1
			public const int seriesLayout = 2131296417;
			
			// aapt resource value: 0x7f09010d
			public const int shapeColors = 2131296525;
			
			// aapt resource value: 0x7f090107
			public const int shapecolor = 2131296519;
			
			// aapt resource value: 0x7f09010e
			public const int shapelayout = 2131296526;
			
			// aapt resource value: 0x7f090084
			public const int shortcut = 2131296388;
			
			// aapt resource value: 0x7f090023
			public const int showCustom = 2131296291;
			
			// aapt resource value: 0x7f090024
			public const int showHome = 2131296292;
			
			// aapt resource value: 0x7f090025
			public const int showTitle = 2131296293;
			
			// aapt resource value: 0x7f090115
			public const int slider = 2131296533;
			
			// aapt resource value: 0x7f090116
			public const int sliding_tabs = 2131296534;
			
			// aapt resource value: 0x7f0900b1
			public const int smallLabel = 2131296433;
			
			// aapt resource value: 0x7f0900b8
			public const int snackbar_action = 2131296440;
			
			// aapt resource value: 0x7f0900b7
			public const int snackbar_text = 2131296439;
			
			// aapt resource value: 0x7f090043
			public const int snap = 2131296323;
			
			// aapt resource value: 0x7f090074
			public const int spacer = 2131296372;
			
			// aapt resource value: 0x7f090008
			public const int split_action_bar = 2131296264;
			
			// aapt resource value: 0x7f09002a
			public const int src_atop = 2131296298;
			
			// aapt resource value: 0x7f09002b
			public const int src_in = 2131296299;
			
			// aapt resource value: 0x7f09002c
			public const int src_over = 2131296300;
			
			// aapt resource value: 0x7f09005c
			public const int standard = 2131296348;
			
			// aapt resource value: 0x7f09004b
			public const int start = 2131296331;
			
			// aapt resource value: 0x7f0900f0
			public const int status_bar_latest_event_content = 2131296496;
			
			// aapt resource value: 0x7f0900a0
			public const int stripLinesLayout = 2131296416;
			
			// aapt resource value: 0x7f09009b
			public const int subArrow = 2131296411;
			
			// aapt resource value: 0x7f090120
			public const int subLayout = 2131296544;
			
			// aapt resource value: 0x7f090121
			public const int subScrollView = 2131296545;
			
			// aapt resource value: 0x7f090117
			public const int subText = 2131296535;
			
			// aapt resource value: 0x7f090086
			public const int submenuarrow = 2131296390;
			
			// aapt resource value: 0x7f090097
			public const int submit_area = 2131296407;
			
			// aapt resource value: 0x7f09001f
			public const int tabMode = 2131296287;
			
			// aapt resource value: 0x7f090019
			public const int tag_transition_group = 2131296281;
			
			// aapt resource value: 0x7f0900a3
			public const int technicalIndicatorLayout = 2131296419;
			
			// aapt resource value: 0x7f09001a
			public const int text = 2131296282;
			
			// aapt resource value: 0x7f09001b
			public const int text2 = 2131296283;
			
			// aapt resource value: 0x7f090119
			public const int textColor = 2131296537;
			
			// aapt resource value: 0x7f09007a
			public const int textSpacerNoButtons = 2131296378;
			
			// aapt resource value: 0x7f090079
			public const int textSpacerNoTitle = 2131296377;
			
			// aapt resource value: 0x7f0900ce
			public const int textViewStatus = 2131296462;
			
			// aapt resource value: 0x7f0900be
			public const int text_input_password_toggle = 2131296446;
			
			// aapt resource value: 0x7f090014
			public const int textinput_counter = 2131296276;
			
			// aapt resource value: 0x7f090015
			public const int textinput_error = 2131296277;
			
			// aapt resource value: 0x7f09011a
			public const int thicknessLayout = 2131296538;
			
			// aapt resource value: 0x7f090105
			public const int thumbLayout = 2131296517;
			
			// aapt resource value: 0x7f0900f6
			public const int time = 2131296502;
			
			// aapt resource value: 0x7f09001c
			public const int title = 2131296284;
			
			// aapt resource value: 0x7f090081
			public const int titleDividerNoCustom = 2131296385;
			
			// aapt resource value: 0x7f09009e
			public const int titleLayout = 2131296414;
			
			// aapt resource value: 0x7f09007f
			public const int title_template = 2131296383;
			
			// aapt resource value: 0x7f09011c
			public const int toolbar = 2131296540;
			
			// aapt resource value: 0x7f09011d
			public const int toolbarlayout = 2131296541;
			
			// aapt resource value: 0x7f09003e
			public const int top = 2131296318;
			
			// aapt resource value: 0x7f0900c2
			public const int topLayout = 2131296450;
			
			// aapt resource value: 0x7f09007e
			public const int topPanel = 2131296382;
			
			// aapt resource value: 0x7f090101
			public const int top_labels = 2131296513;
			
			// aapt resource value: 0x7f0900b5
			public const int touch_outside = 2131296437;
			
			// aapt resource value: 0x7f090128
			public const int transform_view = 2131296552;
			
			// aapt resource value: 0x7f09000f
			public const int transition_current_scene = 2131296271;
			
			// aapt resource value: 0x7f090010
			public const int transition_layout_save = 2131296272;
			
			// aapt resource value: 0x7f090011
			public const int transition_position = 2131296273;
			
			// aapt resource value: 0x7f090012
			public const int transition_scene_layoutid_cache = 2131296274;
			
			// aapt resource value: 0x7f090013
			public const int transition_transform = 2131296275;
			
			// aapt resource value: 0x7f090065
			public const int @unchecked = 2131296357;
			
			// aapt resource value: 0x7f09002d
			public const int uniform = 2131296301;
			
			// aapt resource value: 0x7f090009
			public const int up = 2131296265;
			
			// aapt resource value: 0x7f090026
			public const int useLogo = 2131296294;
			
			// aapt resource value: 0x7f090060
			public const int value = 2131296352;
			
			// aapt resource value: 0x7f09006a
			public const int vertical = 2131296362;
			
			// aapt resource value: 0x7f090016
			public const int view_offset_helper = 2131296278;
			
			// aapt resource value: 0x7f09012f
			public const int visible = 2131296559;
			
			// aapt resource value: 0x7f0900e3
			public const int volume_item_container = 2131296483;
			
			// aapt resource value: 0x7f09003c
			public const int withText = 2131296316;
			
			// aapt resource value: 0x7f09002e
			public const int wrap_content = 2131296302;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			// aapt resource value: 0x7f0b0003
			public const int abc_config_activityDefaultDur = 2131427331;
			
			// aapt resource value: 0x7f0b0004
			public const int abc_config_activityShortDur = 2131427332;
			
			// aapt resource value: 0x7f0b0008
			public const int app_bar_elevation_anim_duration = 2131427336;
			
			// aapt resource value: 0x7f0b0009
			public const int bottom_sheet_slide_duration = 2131427337;
			
			// aapt resource value: 0x7f0b0005
			public const int cancel_button_image_alpha = 2131427333;
			
			// aapt resource value: 0x7f0b0006
			public const int config_tooltipAnimTime = 2131427334;
			
			// aapt resource value: 0x7f0b000d
			public const int default_circle_indicator_orientation = 2131427341;
			
			// aapt resource value: 0x7f0b0007
			public const int design_snackbar_text_max_lines = 2131427335;
			
			// aapt resource value: 0x7f0b000a
			public const int hide_password_duration = 2131427338;
			
			// aapt resource value: 0x7f0b0000
			public const int mr_controller_volume_group_list_animation_duration_ms = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int mr_controller_volume_group_list_fade_in_duration_ms = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int mr_controller_volume_group_list_fade_out_duration_ms = 2131427330;
			
			// aapt resource value: 0x7f0b000b
			public const int show_password_duration = 2131427339;
			
			// aapt resource value: 0x7f0b000c
			public const int status_bar_notification_info_maxnum = 2131427340;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Interpolator {
			
			// aapt resource value: 0x7f060000
			public const int btn_checkbox_checked_animation_interpolator_0 = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int btn_checkbox_checked_animation_interpolator_1 = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int btn_checkbox_indeterminate_animation_interpolator_1 = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int btn_checkbox_unchecked_animation_interpolator_0 = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int btn_checkbox_unchecked_animation_interpolator_1 = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int mr_fast_out_slow_in = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int mr_linear_out_slow_in = 2131099654;
			
			static Interpolator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int abc_action_bar_title_item = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int abc_action_bar_up_container = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int abc_action_menu_item_layout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int abc_action_menu_layout = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int abc_action_mode_bar = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int abc_action_mode_close_item_material = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int abc_activity_chooser_view = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int abc_activity_chooser_view_list_item = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int abc_alert_dialog_button_bar_material = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int abc_alert_dialog_material = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int abc_alert_dialog_title_material = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int abc_dialog_title_material = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int abc_expanded_menu_layout = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int abc_list_menu_item_checkbox = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int abc_list_menu_item_icon = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int abc_list_menu_item_layout = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int abc_list_menu_item_radio = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int abc_popup_menu_header_item_layout = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int abc_popup_menu_item_layout = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int abc_screen_content_include = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int abc_screen_simple = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int abc_screen_simple_overlay_action_mode = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int abc_screen_toolbar = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int abc_search_dropdown_item_icons_2line = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int abc_search_view = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int abc_select_dialog_material = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int arrow_layout = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int chart_layout = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int chart_legend = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int chart_legend_item = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int colors_layout = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int design_bottom_navigation_item = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int design_bottom_sheet_dialog = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int design_layout_snackbar = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int design_layout_snackbar_include = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int design_layout_tab_icon = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int design_layout_tab_text = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int design_menu_item_action_area = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int design_navigation_item = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int design_navigation_item_header = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int design_navigation_item_separator = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int design_navigation_item_subheader = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int design_navigation_menu = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int design_navigation_menu_item = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int design_text_input_password_icon = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int fill_stroke_layout = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int headertoolbar_layout = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int horizontal_viewpager = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int imageeditor_layout = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int loading = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int loadingimage = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int loadingprogress = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int mr_chooser_dialog = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int mr_chooser_list_item = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int mr_controller_material_dialog_b = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int mr_controller_volume_item = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int mr_playback_control = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int mr_volume_control = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int notification_action = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int notification_action_tombstone = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int notification_media_action = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int notification_media_cancel_action = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int notification_template_big_media = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int notification_template_big_media_custom = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int notification_template_big_media_narrow = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int notification_template_big_media_narrow_custom = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int notification_template_custom_big = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int notification_template_icon_group = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int notification_template_lines_media = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int notification_template_media = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int notification_template_media_custom = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int notification_template_part_chronometer = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int notification_template_part_time = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int opacityslider = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int path_layout = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int range_navigator_layout = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int select_dialog_item_material = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int select_dialog_multichoice_material = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int select_dialog_singlechoice_material = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int shape_colors_layout = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int shapes_layout = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int slider = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int stroke_fill_layout = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int support_simple_spinner_dropdown_item = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int tabs = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int text_layout = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int thickness_layout = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int toolbar = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int toolbar_layout = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int tooltip = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int transforms_layout = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int vertical_viewpager = 2130903131;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f0a003e
			public const int ApplicationName = 2131361854;
			
			// aapt resource value: 0x7f0a0049
			public const int Crop = 2131361865;
			
			// aapt resource value: 0x7f0a004e
			public const int EnterText = 2131361870;
			
			// aapt resource value: 0x7f0a003d
			public const int Hello = 2131361853;
			
			// aapt resource value: 0x7f0a003f
			public const int Load_More = 2131361855;
			
			// aapt resource value: 0x7f0a0015
			public const int abc_action_bar_home_description = 2131361813;
			
			// aapt resource value: 0x7f0a0016
			public const int abc_action_bar_up_description = 2131361814;
			
			// aapt resource value: 0x7f0a0017
			public const int abc_action_menu_overflow_description = 2131361815;
			
			// aapt resource value: 0x7f0a0018
			public const int abc_action_mode_done = 2131361816;
			
			// aapt resource value: 0x7f0a0019
			public const int abc_activity_chooser_view_see_all = 2131361817;
			
			// aapt resource value: 0x7f0a001a
			public const int abc_activitychooserview_choose_application = 2131361818;
			
			// aapt resource value: 0x7f0a001b
			public const int abc_capital_off = 2131361819;
			
			// aapt resource value: 0x7f0a001c
			public const int abc_capital_on = 2131361820;
			
			// aapt resource value: 0x7f0a0027
			public const int abc_font_family_body_1_material = 2131361831;
			
			// aapt resource value: 0x7f0a0028
			public const int abc_font_family_body_2_material = 2131361832;
			
			// aapt resource value: 0x7f0a0029
			public const int abc_font_family_button_material = 2131361833;
			
			// aapt resource value: 0x7f0a002a
			public const int abc_font_family_caption_material = 2131361834;
			
			// aapt resource value: 0x7f0a002b
			public const int abc_font_family_display_1_material = 2131361835;
			
			// aapt resource value: 0x7f0a002c
			public const int abc_font_family_display_2_material = 2131361836;
			
			// aapt resource value: 0x7f0a002d
			public const int abc_font_family_display_3_material = 2131361837;
			
			// aapt resource value: 0x7f0a002e
			public const int abc_font_family_display_4_material = 2131361838;
			
			// aapt resource value: 0x7f0a002f
			public const int abc_font_family_headline_material = 2131361839;
			
			// aapt resource value: 0x7f0a0030
			public const int abc_font_family_menu_material = 2131361840;
			
			// aapt resource value: 0x7f0a0031
			public const int abc_font_family_subhead_material = 2131361841;
			
			// aapt resource value: 0x7f0a0032
			public const int abc_font_family_title_material = 2131361842;
			
			// aapt resource value: 0x7f0a001d
			public const int abc_search_hint = 2131361821;
			
			// aapt resource value: 0x7f0a001e
			public const int abc_searchview_description_clear = 2131361822;
			
			// aapt resource value: 0x7f0a001f
			public const int abc_searchview_description_query = 2131361823;
			
			// aapt resource value: 0x7f0a0020
			public const int abc_searchview_description_search = 2131361824;
			
			// aapt resource value: 0x7f0a0021
			public const int abc_searchview_description_submit = 2131361825;
			
			// aapt resource value: 0x7f0a0022
			public const int abc_searchview_description_voice = 2131361826;
			
			// aapt resource value: 0x7f0a0023
			public const int abc_shareactionprovider_share_with = 2131361827;
			
			// aapt resource value: 0x7f0a0024
			public const int abc_shareactionprovider_share_with_application = 2131361828;
			
			// aapt resource value: 0x7f0a0025
			public const int abc_toolbar_collapse_description = 2131361829;
			
			// aapt resource value: 0x7f0a004d
			public const int addText = 2131361869;
			
			// aapt resource value: 0x7f0a0033
			public const int appbar_scrolling_view_behavior = 2131361843;
			
			// aapt resource value: 0x7f0a0034
			public const int bottom_sheet_behavior = 2131361844;
			
			// aapt resource value: 0x7f0a0043
			public const int cancel = 2131361859;
			
			// aapt resource value: 0x7f0a0035
			public const int character_counter_pattern = 2131361845;
			
			// aapt resource value: 0x7f0a0046
			public const int done = 2131361862;
			
			// aapt resource value: 0x7f0a0047
			public const int editText = 2131361863;
			
			// aapt resource value: 0x7f0a0048
			public const int fill = 2131361864;
			
			// aapt resource value: 0x7f0a004a
			public const int free = 2131361866;
			
			// aapt resource value: 0x7f0a003c
			public const int library_name = 2131361852;
			
			// aapt resource value: 0x7f0a0000
			public const int mr_button_content_description = 2131361792;
			
			// aapt resource value: 0x7f0a0001
			public const int mr_cast_button_connected = 2131361793;
			
			// aapt resource value: 0x7f0a0002
			public const int mr_cast_button_connecting = 2131361794;
			
			// aapt resource value: 0x7f0a0003
			public const int mr_cast_button_disconnected = 2131361795;
			
			// aapt resource value: 0x7f0a0004
			public const int mr_chooser_searching = 2131361796;
			
			// aapt resource value: 0x7f0a0005
			public const int mr_chooser_title = 2131361797;
			
			// aapt resource value: 0x7f0a0006
			public const int mr_controller_album_art = 2131361798;
			
			// aapt resource value: 0x7f0a0007
			public const int mr_controller_casting_screen = 2131361799;
			
			// aapt resource value: 0x7f0a0008
			public const int mr_controller_close_description = 2131361800;
			
			// aapt resource value: 0x7f0a0009
			public const int mr_controller_collapse_group = 2131361801;
			
			// aapt resource value: 0x7f0a000a
			public const int mr_controller_disconnect = 2131361802;
			
			// aapt resource value: 0x7f0a000b
			public const int mr_controller_expand_group = 2131361803;
			
			// aapt resource value: 0x7f0a000c
			public const int mr_controller_no_info_available = 2131361804;
			
			// aapt resource value: 0x7f0a000d
			public const int mr_controller_no_media_selected = 2131361805;
			
			// aapt resource value: 0x7f0a000e
			public const int mr_controller_pause = 2131361806;
			
			// aapt resource value: 0x7f0a000f
			public const int mr_controller_play = 2131361807;
			
			// aapt resource value: 0x7f0a0010
			public const int mr_controller_stop = 2131361808;
			
			// aapt resource value: 0x7f0a0011
			public const int mr_controller_stop_casting = 2131361809;
			
			// aapt resource value: 0x7f0a0012
			public const int mr_controller_volume_slider = 2131361810;
			
			// aapt resource value: 0x7f0a0013
			public const int mr_system_route_name = 2131361811;
			
			// aapt resource value: 0x7f0a0014
			public const int mr_user_route_category_name = 2131361812;
			
			// aapt resource value: 0x7f0a0042
			public const int ok = 2131361858;
			
			// aapt resource value: 0x7f0a004b
			public const int original = 2131361867;
			
			// aapt resource value: 0x7f0a0045
			public const int outline = 2131361861;
			
			// aapt resource value: 0x7f0a0036
			public const int password_toggle_content_description = 2131361846;
			
			// aapt resource value: 0x7f0a0037
			public const int path_password_eye = 2131361847;
			
			// aapt resource value: 0x7f0a0038
			public const int path_password_eye_mask_strike_through = 2131361848;
			
			// aapt resource value: 0x7f0a0039
			public const int path_password_eye_mask_visible = 2131361849;
			
			// aapt resource value: 0x7f0a003a
			public const int path_password_strike_through = 2131361850;
			
			// aapt resource value: 0x7f0a0050
			public const int q = 2131361872;
			
			// aapt resource value: 0x7f0a004f
			public const int quarter = 2131361871;
			
			// aapt resource value: 0x7f0a0040
			public const int reset = 2131361856;
			
			// aapt resource value: 0x7f0a0041
			public const int save = 2131361857;
			
			// aapt resource value: 0x7f0a0044
			public const int saving = 2131361860;
			
			// aapt resource value: 0x7f0a0026
			public const int search_menu_title = 2131361830;
			
			// aapt resource value: 0x7f0a0056
			public const int sfchart_close_label = 2131361878;
			
			// aapt resource value: 0x7f0a0053
			public const int sfchart_high_label = 2131361875;
			
			// aapt resource value: 0x7f0a0054
			public const int sfchart_low_label = 2131361876;
			
			// aapt resource value: 0x7f0a0055
			public const int sfchart_open_label = 2131361877;
			
			// aapt resource value: 0x7f0a0057
			public const int sfchart_others_label = 2131361879;
			
			// aapt resource value: 0x7f0a004c
			public const int square = 2131361868;
			
			// aapt resource value: 0x7f0a003b
			public const int status_bar_notification_info_overflow = 2131361851;
			
			// aapt resource value: 0x7f0a0052
			public const int w = 2131361874;
			
			// aapt resource value: 0x7f0a0051
			public const int week = 2131361873;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
