#pragma warning disable 1591

namespace fitness_android
{
	/// <summary>AUTO-GENERATED Resource class. DO NOT EDIT</summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public Resource()
		{
		}

		public static void UpdateIdValues()
		{
			global::ModernHttpClient.Resource.String.library_name = global::fitness_android.Resource.String.library_name;
			global::FacebookMonoDroid.Resource.String.library_name = global::fitness_android.Resource.String.library_name;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.centered = global::fitness_android.Resource.Attribute.centered;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.clipPadding = global::fitness_android.Resource.Attribute.clipPadding;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.fadeDelay = global::fitness_android.Resource.Attribute.fadeDelay;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.fadeLength = global::fitness_android.Resource.Attribute.fadeLength;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.fades = global::fitness_android.Resource.Attribute.fades;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.fillColor = global::fitness_android.Resource.Attribute.fillColor;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.footerColor = global::fitness_android.Resource.Attribute.footerColor;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.footerIndicatorHeight = global::fitness_android.Resource.Attribute.footerIndicatorHeight;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.footerIndicatorStyle = global::fitness_android.Resource.Attribute.footerIndicatorStyle;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.footerIndicatorUnderlinePadding = global::fitness_android.Resource.Attribute.footerIndicatorUnderlinePadding;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.footerLineHeight = global::fitness_android.Resource.Attribute.footerLineHeight;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.footerPadding = global::fitness_android.Resource.Attribute.footerPadding;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.gapWidth = global::fitness_android.Resource.Attribute.gapWidth;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.linePosition = global::fitness_android.Resource.Attribute.linePosition;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.lineWidth = global::fitness_android.Resource.Attribute.lineWidth;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.pageColor = global::fitness_android.Resource.Attribute.pageColor;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.radius = global::fitness_android.Resource.Attribute.radius;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.selectedBold = global::fitness_android.Resource.Attribute.selectedBold;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.selectedColor = global::fitness_android.Resource.Attribute.selectedColor;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.snap = global::fitness_android.Resource.Attribute.snap;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.strokeColor = global::fitness_android.Resource.Attribute.strokeColor;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.strokeWidth = global::fitness_android.Resource.Attribute.strokeWidth;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.titlePadding = global::fitness_android.Resource.Attribute.titlePadding;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.topPadding = global::fitness_android.Resource.Attribute.topPadding;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.unselectedColor = global::fitness_android.Resource.Attribute.unselectedColor;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.vpiCirclePageIndicatorStyle = global::fitness_android.Resource.Attribute.vpiCirclePageIndicatorStyle;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.vpiIconPageIndicatorStyle = global::fitness_android.Resource.Attribute.vpiIconPageIndicatorStyle;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.vpiLinePageIndicatorStyle = global::fitness_android.Resource.Attribute.vpiLinePageIndicatorStyle;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.vpiTabPageIndicatorStyle = global::fitness_android.Resource.Attribute.vpiTabPageIndicatorStyle;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.vpiTitlePageIndicatorStyle = global::fitness_android.Resource.Attribute.vpiTitlePageIndicatorStyle;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.vpiUnderlinePageIndicatorStyle = global::fitness_android.Resource.Attribute.vpiUnderlinePageIndicatorStyle;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Boolean.default_circle_indicator_centered = global::fitness_android.Resource.Boolean.default_circle_indicator_centered;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Boolean.default_circle_indicator_snap = global::fitness_android.Resource.Boolean.default_circle_indicator_snap;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Boolean.default_line_indicator_centered = global::fitness_android.Resource.Boolean.default_line_indicator_centered;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Boolean.default_title_indicator_selected_bold = global::fitness_android.Resource.Boolean.default_title_indicator_selected_bold;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Boolean.default_underline_indicator_fades = global::fitness_android.Resource.Boolean.default_underline_indicator_fades;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_circle_indicator_fill_color = global::fitness_android.Resource.Color.default_circle_indicator_fill_color;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_circle_indicator_page_color = global::fitness_android.Resource.Color.default_circle_indicator_page_color;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_circle_indicator_stroke_color = global::fitness_android.Resource.Color.default_circle_indicator_stroke_color;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_line_indicator_selected_color = global::fitness_android.Resource.Color.default_line_indicator_selected_color;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_line_indicator_unselected_color = global::fitness_android.Resource.Color.default_line_indicator_unselected_color;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_title_indicator_footer_color = global::fitness_android.Resource.Color.default_title_indicator_footer_color;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_title_indicator_selected_color = global::fitness_android.Resource.Color.default_title_indicator_selected_color;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_title_indicator_text_color = global::fitness_android.Resource.Color.default_title_indicator_text_color;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_underline_indicator_selected_color = global::fitness_android.Resource.Color.default_underline_indicator_selected_color;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__background_holo_dark = global::fitness_android.Resource.Color.vpi__background_holo_dark;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__background_holo_light = global::fitness_android.Resource.Color.vpi__background_holo_light;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__bright_foreground_disabled_holo_dark = global::fitness_android.Resource.Color.vpi__bright_foreground_disabled_holo_dark;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__bright_foreground_disabled_holo_light = global::fitness_android.Resource.Color.vpi__bright_foreground_disabled_holo_light;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__bright_foreground_holo_dark = global::fitness_android.Resource.Color.vpi__bright_foreground_holo_dark;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__bright_foreground_holo_light = global::fitness_android.Resource.Color.vpi__bright_foreground_holo_light;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__bright_foreground_inverse_holo_dark = global::fitness_android.Resource.Color.vpi__bright_foreground_inverse_holo_dark;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__bright_foreground_inverse_holo_light = global::fitness_android.Resource.Color.vpi__bright_foreground_inverse_holo_light;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__dark_theme = global::fitness_android.Resource.Color.vpi__dark_theme;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__light_theme = global::fitness_android.Resource.Color.vpi__light_theme;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_circle_indicator_radius = global::fitness_android.Resource.Dimension.default_circle_indicator_radius;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_circle_indicator_stroke_width = global::fitness_android.Resource.Dimension.default_circle_indicator_stroke_width;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_line_indicator_gap_width = global::fitness_android.Resource.Dimension.default_line_indicator_gap_width;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_line_indicator_line_width = global::fitness_android.Resource.Dimension.default_line_indicator_line_width;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_line_indicator_stroke_width = global::fitness_android.Resource.Dimension.default_line_indicator_stroke_width;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_title_indicator_clip_padding = global::fitness_android.Resource.Dimension.default_title_indicator_clip_padding;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_title_indicator_footer_indicator_height = global::fitness_android.Resource.Dimension.default_title_indicator_footer_indicator_height;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_title_indicator_footer_indicator_underline_padding = global::fitness_android.Resource.Dimension.default_title_indicator_footer_indicator_underline_padding;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_title_indicator_footer_line_height = global::fitness_android.Resource.Dimension.default_title_indicator_footer_line_height;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_title_indicator_footer_padding = global::fitness_android.Resource.Dimension.default_title_indicator_footer_padding;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_title_indicator_text_size = global::fitness_android.Resource.Dimension.default_title_indicator_text_size;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_title_indicator_title_padding = global::fitness_android.Resource.Dimension.default_title_indicator_title_padding;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_title_indicator_top_padding = global::fitness_android.Resource.Dimension.default_title_indicator_top_padding;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Drawable.vpi__tab_indicator = global::fitness_android.Resource.Drawable.vpi__tab_indicator;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Drawable.vpi__tab_selected_focused_holo = global::fitness_android.Resource.Drawable.vpi__tab_selected_focused_holo;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Drawable.vpi__tab_selected_holo = global::fitness_android.Resource.Drawable.vpi__tab_selected_holo;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Drawable.vpi__tab_selected_pressed_holo = global::fitness_android.Resource.Drawable.vpi__tab_selected_pressed_holo;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Drawable.vpi__tab_unselected_focused_holo = global::fitness_android.Resource.Drawable.vpi__tab_unselected_focused_holo;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Drawable.vpi__tab_unselected_holo = global::fitness_android.Resource.Drawable.vpi__tab_unselected_holo;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Drawable.vpi__tab_unselected_pressed_holo = global::fitness_android.Resource.Drawable.vpi__tab_unselected_pressed_holo;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Id.bottom = global::fitness_android.Resource.Id.bottom;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Id.none = global::fitness_android.Resource.Id.none;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Id.top = global::fitness_android.Resource.Id.top;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Id.triangle = global::fitness_android.Resource.Id.triangle;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Id.underline = global::fitness_android.Resource.Id.underline;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Integer.default_circle_indicator_orientation = global::fitness_android.Resource.Integer.default_circle_indicator_orientation;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Integer.default_title_indicator_footer_indicator_style = global::fitness_android.Resource.Integer.default_title_indicator_footer_indicator_style;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Integer.default_title_indicator_line_position = global::fitness_android.Resource.Integer.default_title_indicator_line_position;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Integer.default_underline_indicator_fade_delay = global::fitness_android.Resource.Integer.default_underline_indicator_fade_delay;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Integer.default_underline_indicator_fade_length = global::fitness_android.Resource.Integer.default_underline_indicator_fade_length;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Style.TextAppearance_TabPageIndicator = global::fitness_android.Resource.Style.TextAppearance_TabPageIndicator;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Style.Theme_PageIndicatorDefaults = global::fitness_android.Resource.Style.Theme_PageIndicatorDefaults;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Style.Widget = global::fitness_android.Resource.Style.Widget;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Style.Widget_IconPageIndicator = global::fitness_android.Resource.Style.Widget_IconPageIndicator;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Style.Widget_TabPageIndicator = global::fitness_android.Resource.Style.Widget_TabPageIndicator;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator = global::fitness_android.Resource.Styleable.CirclePageIndicator;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_android_background = global::fitness_android.Resource.Styleable.CirclePageIndicator_android_background;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_android_orientation = global::fitness_android.Resource.Styleable.CirclePageIndicator_android_orientation;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_centered = global::fitness_android.Resource.Styleable.CirclePageIndicator_centered;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_fillColor = global::fitness_android.Resource.Styleable.CirclePageIndicator_fillColor;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_pageColor = global::fitness_android.Resource.Styleable.CirclePageIndicator_pageColor;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_radius = global::fitness_android.Resource.Styleable.CirclePageIndicator_radius;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_snap = global::fitness_android.Resource.Styleable.CirclePageIndicator_snap;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_strokeColor = global::fitness_android.Resource.Styleable.CirclePageIndicator_strokeColor;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_strokeWidth = global::fitness_android.Resource.Styleable.CirclePageIndicator_strokeWidth;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.LinePageIndicator = global::fitness_android.Resource.Styleable.LinePageIndicator;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.LinePageIndicator_android_background = global::fitness_android.Resource.Styleable.LinePageIndicator_android_background;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.LinePageIndicator_centered = global::fitness_android.Resource.Styleable.LinePageIndicator_centered;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.LinePageIndicator_gapWidth = global::fitness_android.Resource.Styleable.LinePageIndicator_gapWidth;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.LinePageIndicator_lineWidth = global::fitness_android.Resource.Styleable.LinePageIndicator_lineWidth;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.LinePageIndicator_selectedColor = global::fitness_android.Resource.Styleable.LinePageIndicator_selectedColor;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.LinePageIndicator_strokeWidth = global::fitness_android.Resource.Styleable.LinePageIndicator_strokeWidth;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.LinePageIndicator_unselectedColor = global::fitness_android.Resource.Styleable.LinePageIndicator_unselectedColor;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator = global::fitness_android.Resource.Styleable.TitlePageIndicator;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_android_background = global::fitness_android.Resource.Styleable.TitlePageIndicator_android_background;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_android_textColor = global::fitness_android.Resource.Styleable.TitlePageIndicator_android_textColor;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_android_textSize = global::fitness_android.Resource.Styleable.TitlePageIndicator_android_textSize;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_clipPadding = global::fitness_android.Resource.Styleable.TitlePageIndicator_clipPadding;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_footerColor = global::fitness_android.Resource.Styleable.TitlePageIndicator_footerColor;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_footerIndicatorHeight = global::fitness_android.Resource.Styleable.TitlePageIndicator_footerIndicatorHeight;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_footerIndicatorStyle = global::fitness_android.Resource.Styleable.TitlePageIndicator_footerIndicatorStyle;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_footerIndicatorUnderlinePadding = global::fitness_android.Resource.Styleable.TitlePageIndicator_footerIndicatorUnderlinePadding;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_footerLineHeight = global::fitness_android.Resource.Styleable.TitlePageIndicator_footerLineHeight;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_footerPadding = global::fitness_android.Resource.Styleable.TitlePageIndicator_footerPadding;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_linePosition = global::fitness_android.Resource.Styleable.TitlePageIndicator_linePosition;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_selectedBold = global::fitness_android.Resource.Styleable.TitlePageIndicator_selectedBold;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_selectedColor = global::fitness_android.Resource.Styleable.TitlePageIndicator_selectedColor;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_titlePadding = global::fitness_android.Resource.Styleable.TitlePageIndicator_titlePadding;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_topPadding = global::fitness_android.Resource.Styleable.TitlePageIndicator_topPadding;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.UnderlinePageIndicator = global::fitness_android.Resource.Styleable.UnderlinePageIndicator;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.UnderlinePageIndicator_android_background = global::fitness_android.Resource.Styleable.UnderlinePageIndicator_android_background;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.UnderlinePageIndicator_fadeDelay = global::fitness_android.Resource.Styleable.UnderlinePageIndicator_fadeDelay;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.UnderlinePageIndicator_fadeLength = global::fitness_android.Resource.Styleable.UnderlinePageIndicator_fadeLength;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.UnderlinePageIndicator_fades = global::fitness_android.Resource.Styleable.UnderlinePageIndicator_fades;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.UnderlinePageIndicator_selectedColor = global::fitness_android.Resource.Styleable.UnderlinePageIndicator_selectedColor;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator = global::fitness_android.Resource.Styleable.ViewPagerIndicator;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiCirclePageIndicatorStyle = global::fitness_android.Resource.Styleable.ViewPagerIndicator_vpiCirclePageIndicatorStyle;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiIconPageIndicatorStyle = global::fitness_android.Resource.Styleable.ViewPagerIndicator_vpiIconPageIndicatorStyle;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiLinePageIndicatorStyle = global::fitness_android.Resource.Styleable.ViewPagerIndicator_vpiLinePageIndicatorStyle;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiTabPageIndicatorStyle = global::fitness_android.Resource.Styleable.ViewPagerIndicator_vpiTabPageIndicatorStyle;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiTitlePageIndicatorStyle = global::fitness_android.Resource.Styleable.ViewPagerIndicator_vpiTitlePageIndicatorStyle;
			global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiUnderlinePageIndicatorStyle = global::fitness_android.Resource.Styleable.ViewPagerIndicator_vpiUnderlinePageIndicatorStyle;
		}

		/// <summary>AUTO-GENERATED class. DO NOT EDIT</summary>
		public partial class Array
		{
			static Array()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Array()
			{
			}
			
			// aapt resource value: 0x7f0b0000
			public const int unitLabels = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int unitValues = 2131427329;
			
		}
		
		/// <summary>AUTO-GENERATED class. DO NOT EDIT</summary>
		public partial class Attribute
		{
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Attribute()
			{
			}
			
			// aapt resource value: 0x7f010006
			public const int centered = 2130771974;
			
			// aapt resource value: 0x7f010011
			public const int clipPadding = 2130771985;
			
			// aapt resource value: 0x7f01002b
			public const int confirm_logout = 2130772011;
			
			// aapt resource value: 0x7f010025
			public const int done_button_background = 2130772005;
			
			// aapt resource value: 0x7f010023
			public const int done_button_text = 2130772003;
			
			// aapt resource value: 0x7f010020
			public const int extra_fields = 2130772000;
			
			// aapt resource value: 0x7f01001d
			public const int fadeDelay = 2130771997;
			
			// aapt resource value: 0x7f01001e
			public const int fadeLength = 2130771998;
			
			// aapt resource value: 0x7f01001c
			public const int fades = 2130771996;
			
			// aapt resource value: 0x7f01002c
			public const int fetch_user_info = 2130772012;
			
			// aapt resource value: 0x7f01000a
			public const int fillColor = 2130771978;
			
			// aapt resource value: 0x7f010012
			public const int footerColor = 2130771986;
			
			// aapt resource value: 0x7f010015
			public const int footerIndicatorHeight = 2130771989;
			
			// aapt resource value: 0x7f010014
			public const int footerIndicatorStyle = 2130771988;
			
			// aapt resource value: 0x7f010016
			public const int footerIndicatorUnderlinePadding = 2130771990;
			
			// aapt resource value: 0x7f010013
			public const int footerLineHeight = 2130771987;
			
			// aapt resource value: 0x7f010017
			public const int footerPadding = 2130771991;
			
			// aapt resource value: 0x7f010010
			public const int gapWidth = 2130771984;
			
			// aapt resource value: 0x7f010030
			public const int is_cropped = 2130772016;
			
			// aapt resource value: 0x7f010018
			public const int linePosition = 2130771992;
			
			// aapt resource value: 0x7f01000f
			public const int lineWidth = 2130771983;
			
			// aapt resource value: 0x7f01002d
			public const int login_text = 2130772013;
			
			// aapt resource value: 0x7f01002e
			public const int logout_text = 2130772014;
			
			// aapt resource value: 0x7f010026
			public const int multi_select = 2130772006;
			
			// aapt resource value: 0x7f01000b
			public const int pageColor = 2130771979;
			
			// aapt resource value: 0x7f01002f
			public const int preset_size = 2130772015;
			
			// aapt resource value: 0x7f01000c
			public const int radius = 2130771980;
			
			// aapt resource value: 0x7f010027
			public const int radius_in_meters = 2130772007;
			
			// aapt resource value: 0x7f010028
			public const int results_limit = 2130772008;
			
			// aapt resource value: 0x7f010029
			public const int search_text = 2130772009;
			
			// aapt resource value: 0x7f010019
			public const int selectedBold = 2130771993;
			
			// aapt resource value: 0x7f010007
			public const int selectedColor = 2130771975;
			
			// aapt resource value: 0x7f01001f
			public const int show_pictures = 2130771999;
			
			// aapt resource value: 0x7f01002a
			public const int show_search_box = 2130772010;
			
			// aapt resource value: 0x7f010021
			public const int show_title_bar = 2130772001;
			
			// aapt resource value: 0x7f01000d
			public const int snap = 2130771981;
			
			// aapt resource value: 0x7f01000e
			public const int strokeColor = 2130771982;
			
			// aapt resource value: 0x7f010008
			public const int strokeWidth = 2130771976;
			
			// aapt resource value: 0x7f01001a
			public const int titlePadding = 2130771994;
			
			// aapt resource value: 0x7f010024
			public const int title_bar_background = 2130772004;
			
			// aapt resource value: 0x7f010022
			public const int title_text = 2130772002;
			
			// aapt resource value: 0x7f01001b
			public const int topPadding = 2130771995;
			
			// aapt resource value: 0x7f010009
			public const int unselectedColor = 2130771977;
			
			// aapt resource value: 0x7f010000
			public const int vpiCirclePageIndicatorStyle = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int vpiIconPageIndicatorStyle = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int vpiLinePageIndicatorStyle = 2130771970;
			
			// aapt resource value: 0x7f010004
			public const int vpiTabPageIndicatorStyle = 2130771972;
			
			// aapt resource value: 0x7f010003
			public const int vpiTitlePageIndicatorStyle = 2130771971;
			
			// aapt resource value: 0x7f010005
			public const int vpiUnderlinePageIndicatorStyle = 2130771973;
			
		}
		
		/// <summary>AUTO-GENERATED class. DO NOT EDIT</summary>
		public partial class Boolean
		{
			static Boolean()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Boolean()
			{
			}
			
			// aapt resource value: 0x7f060000
			public const int default_circle_indicator_centered = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int default_circle_indicator_snap = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int default_line_indicator_centered = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int default_title_indicator_selected_bold = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int default_underline_indicator_fades = 2131099652;
			
		}
		
		/// <summary>AUTO-GENERATED class. DO NOT EDIT</summary>
		public partial class Color
		{
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Color()
			{
			}
			
			// aapt resource value: 0x7f05001b
			public const int action_color = 2131034139;
			
			// aapt resource value: 0x7f05001c
			public const int action_color_transparent = 2131034140;
			
			// aapt resource value: 0x7f050018
			public const int background_color = 2131034136;
			
			// aapt resource value: 0x7f050019
			public const int background_color_2 = 2131034137;
			
			// aapt resource value: 0x7f050022
			public const int black_text_color = 2131034146;
			
			// aapt resource value: 0x7f05001d
			public const int cancel_color = 2131034141;
			
			// aapt resource value: 0x7f05001e
			public const int cancel_color_transparent = 2131034142;
			
			// aapt resource value: 0x7f050013
			public const int com_facebook_blue = 2131034131;
			
			// aapt resource value: 0x7f050017
			public const int com_facebook_loginview_text_color = 2131034135;
			
			// aapt resource value: 0x7f050011
			public const int com_facebook_picker_search_bar_background = 2131034129;
			
			// aapt resource value: 0x7f050012
			public const int com_facebook_picker_search_bar_text = 2131034130;
			
			// aapt resource value: 0x7f050015
			public const int com_facebook_usersettingsfragment_connected_shadow_color = 2131034133;
			
			// aapt resource value: 0x7f050014
			public const int com_facebook_usersettingsfragment_connected_text_color = 2131034132;
			
			// aapt resource value: 0x7f050016
			public const int com_facebook_usersettingsfragment_not_connected_text_color = 2131034134;
			
			// aapt resource value: 0x7f050008
			public const int default_circle_indicator_fill_color = 2131034120;
			
			// aapt resource value: 0x7f050009
			public const int default_circle_indicator_page_color = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int default_circle_indicator_stroke_color = 2131034122;
			
			// aapt resource value: 0x7f05000b
			public const int default_line_indicator_selected_color = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int default_line_indicator_unselected_color = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public const int default_title_indicator_footer_color = 2131034125;
			
			// aapt resource value: 0x7f05000e
			public const int default_title_indicator_selected_color = 2131034126;
			
			// aapt resource value: 0x7f05000f
			public const int default_title_indicator_text_color = 2131034127;
			
			// aapt resource value: 0x7f050010
			public const int default_underline_indicator_selected_color = 2131034128;
			
			// aapt resource value: 0x7f05001a
			public const int foreground_color = 2131034138;
			
			// aapt resource value: 0x7f050025
			public const int gray_color = 2131034149;
			
			// aapt resource value: 0x7f050024
			public const int gray_text_color = 2131034148;
			
			// aapt resource value: 0x7f05001f
			public const int header_action_color = 2131034143;
			
			// aapt resource value: 0x7f050020
			public const int negative_color = 2131034144;
			
			// aapt resource value: 0x7f050021
			public const int positive_color = 2131034145;
			
			// aapt resource value: 0x7f050000
			public const int vpi__background_holo_dark = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int vpi__background_holo_light = 2131034113;
			
			// aapt resource value: 0x7f050004
			public const int vpi__bright_foreground_disabled_holo_dark = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int vpi__bright_foreground_disabled_holo_light = 2131034117;
			
			// aapt resource value: 0x7f050002
			public const int vpi__bright_foreground_holo_dark = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int vpi__bright_foreground_holo_light = 2131034115;
			
			// aapt resource value: 0x7f050006
			public const int vpi__bright_foreground_inverse_holo_dark = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int vpi__bright_foreground_inverse_holo_light = 2131034119;
			
			// aapt resource value: 0x7f050026
			public const int vpi__dark_theme = 2131034150;
			
			// aapt resource value: 0x7f050027
			public const int vpi__light_theme = 2131034151;
			
			// aapt resource value: 0x7f050023
			public const int white_text_color = 2131034147;
			
		}
		
		/// <summary>AUTO-GENERATED class. DO NOT EDIT</summary>
		public partial class Dimension
		{
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Dimension()
			{
			}
			
			// aapt resource value: 0x7f080015
			public const int com_facebook_loginview_compound_drawable_padding = 2131230741;
			
			// aapt resource value: 0x7f080014
			public const int com_facebook_loginview_padding_bottom = 2131230740;
			
			// aapt resource value: 0x7f080011
			public const int com_facebook_loginview_padding_left = 2131230737;
			
			// aapt resource value: 0x7f080012
			public const int com_facebook_loginview_padding_right = 2131230738;
			
			// aapt resource value: 0x7f080013
			public const int com_facebook_loginview_padding_top = 2131230739;
			
			// aapt resource value: 0x7f080016
			public const int com_facebook_loginview_text_size = 2131230742;
			
			// aapt resource value: 0x7f08000e
			public const int com_facebook_picker_divider_width = 2131230734;
			
			// aapt resource value: 0x7f08000d
			public const int com_facebook_picker_place_image_size = 2131230733;
			
			// aapt resource value: 0x7f080019
			public const int com_facebook_profilepictureview_preset_size_large = 2131230745;
			
			// aapt resource value: 0x7f080018
			public const int com_facebook_profilepictureview_preset_size_normal = 2131230744;
			
			// aapt resource value: 0x7f080017
			public const int com_facebook_profilepictureview_preset_size_small = 2131230743;
			
			// aapt resource value: 0x7f08001a
			public const int com_facebook_tooltip_horizontal_padding = 2131230746;
			
			// aapt resource value: 0x7f080010
			public const int com_facebook_usersettingsfragment_profile_picture_height = 2131230736;
			
			// aapt resource value: 0x7f08000f
			public const int com_facebook_usersettingsfragment_profile_picture_width = 2131230735;
			
			// aapt resource value: 0x7f080000
			public const int default_circle_indicator_radius = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int default_circle_indicator_stroke_width = 2131230721;
			
			// aapt resource value: 0x7f080003
			public const int default_line_indicator_gap_width = 2131230723;
			
			// aapt resource value: 0x7f080002
			public const int default_line_indicator_line_width = 2131230722;
			
			// aapt resource value: 0x7f080004
			public const int default_line_indicator_stroke_width = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int default_title_indicator_clip_padding = 2131230725;
			
			// aapt resource value: 0x7f080007
			public const int default_title_indicator_footer_indicator_height = 2131230727;
			
			// aapt resource value: 0x7f080008
			public const int default_title_indicator_footer_indicator_underline_padding = 2131230728;
			
			// aapt resource value: 0x7f080006
			public const int default_title_indicator_footer_line_height = 2131230726;
			
			// aapt resource value: 0x7f080009
			public const int default_title_indicator_footer_padding = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int default_title_indicator_text_size = 2131230730;
			
			// aapt resource value: 0x7f08000b
			public const int default_title_indicator_title_padding = 2131230731;
			
			// aapt resource value: 0x7f08000c
			public const int default_title_indicator_top_padding = 2131230732;
			
		}
		
		/// <summary>AUTO-GENERATED class. DO NOT EDIT</summary>
		public partial class Drawable
		{
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Drawable()
			{
			}
			
			// aapt resource value: 0x7f020000
			public const int ab_background_textured_fitnessbar = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int ab_bottom_solid_fitnessbar = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int ab_solid_fitnessbar = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int ab_stacked_solid_fitnessbar = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int ab_texture_tile_fitnessbar = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int ab_transparent_fitnessbar = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int blue_rect = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int btn_cab_done_default_fitnessbar = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int btn_cab_done_fitnessbar = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int btn_cab_done_focused_fitnessbar = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int btn_cab_done_pressed_fitnessbar = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int bubble = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int button_audio = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int button_back = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int button_close = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int button_forward = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int button_pause = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int button_play = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int cab_background_bottom_fitnessbar = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int cab_background_top_fitnessbar = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int check = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int com_facebook_button_blue = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int com_facebook_button_blue_focused = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int com_facebook_button_blue_normal = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int com_facebook_button_blue_pressed = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int com_facebook_button_check = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int com_facebook_button_check_off = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int com_facebook_button_check_on = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int com_facebook_button_grey_focused = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int com_facebook_button_grey_normal = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int com_facebook_button_grey_pressed = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int com_facebook_close = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int com_facebook_inverse_icon = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int com_facebook_list_divider = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int com_facebook_list_section_header_background = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int com_facebook_loginbutton_silver = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int com_facebook_logo = 2130837540;
			
			// aapt resource value: 0x7f02007b
			public const int com_facebook_picker_default_separator_color = 2130837627;
			
			// aapt resource value: 0x7f020025
			public const int com_facebook_picker_item_background = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int com_facebook_picker_list_focused = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int com_facebook_picker_list_longpressed = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int com_facebook_picker_list_pressed = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int com_facebook_picker_list_selector = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int com_facebook_picker_list_selector_background_transition = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int com_facebook_picker_list_selector_disabled = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int com_facebook_picker_magnifier = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int com_facebook_picker_top_button = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int com_facebook_place_default_icon = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int com_facebook_profile_default_icon = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int com_facebook_profile_picture_blank_portrait = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int com_facebook_profile_picture_blank_square = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int com_facebook_tooltip_black_background = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int com_facebook_tooltip_black_bottomnub = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int com_facebook_tooltip_black_topnub = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int com_facebook_tooltip_black_xout = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int com_facebook_tooltip_blue_background = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int com_facebook_tooltip_blue_bottomnub = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int com_facebook_tooltip_blue_topnub = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int com_facebook_tooltip_blue_xout = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int com_facebook_top_background = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int com_facebook_top_button = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int com_facebook_usersettingsfragment_background_gradient = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int drawer_shadow_dark = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int drawer_shadow_light = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int food_bg = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int food_tab = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int goals_tab = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int green_rect = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int heart_bottom = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int heart_glow = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int heart_top = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int home_bg = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int home_tab = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int ic_action_new_email = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int ic_drawer_dark = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int ic_drawer_light = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int icon = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int list_focused_fitnessbar = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int list_pressed_fitnessbar = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int menu_dropdown_panel_fitnessbar = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int meter = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int meter_bg = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int number_entry_bg = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int progress_bg_fitnessbar = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int progress_horizontal_fitnessbar = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int progress_primary_fitnessbar = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int progress_secondary_fitnessbar = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int selectable_background_fitnessbar = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int spinner_ab_default_fitnessbar = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int spinner_ab_disabled_fitnessbar = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int spinner_ab_focused_fitnessbar = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int spinner_ab_pressed_fitnessbar = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int spinner_background_ab_fitnessbar = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int tab_indicator_ab_fitnessbar = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int tab_selected_fitnessbar = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int tab_selected_focused_fitnessbar = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int tab_selected_pressed_fitnessbar = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int tab_unselected_fitnessbar = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int tab_unselected_focused_fitnessbar = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int tab_unselected_pressed_fitnessbar = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int theme_Button = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int theme_ButtonBg = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int theme_ButtonRed = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int theme_ButtonSelectable = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int theme_ButtonSelected = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int theme_ButtonUnselected = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int theme_RoundedBg = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int theme_RoundedBorderedBlueProgressMeter = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int theme_RoundedBorderedBlueRect = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int theme_RoundedBorderedProgressRect = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int theme_RoundedBorderedRect = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int theme_RoundedBorderlessColoredRect = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int theme_RoundedBorderlessDarkRect = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int theme_TrainerBg = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int transparent_pixel = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int vpi__tab_indicator = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int vpi__tab_selected_focused_holo = 2130837619;
			
			// aapt resource value: 0x7f020074
			public const int vpi__tab_selected_holo = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int vpi__tab_selected_pressed_holo = 2130837621;
			
			// aapt resource value: 0x7f020076
			public const int vpi__tab_unselected_focused_holo = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int vpi__tab_unselected_holo = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int vpi__tab_unselected_pressed_holo = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int workout_bg = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int workout_tab = 2130837626;
			
		}
		
		/// <summary>AUTO-GENERATED class. DO NOT EDIT</summary>
		public partial class Id
		{
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}
			
			// aapt resource value: 0x7f040011
			public const int Text1 = 2130968593;
			
			// aapt resource value: 0x7f040016
			public const int Text2 = 2130968598;
			
			// aapt resource value: 0x7f0400e2
			public const int acceptMenuItem = 2130968802;
			
			// aapt resource value: 0x7f040082
			public const int achievesCell = 2130968706;
			
			// aapt resource value: 0x7f040008
			public const int achievesList = 2130968584;
			
			// aapt resource value: 0x7f04005e
			public const int backButton = 2130968670;
			
			// aapt resource value: 0x7f040066
			public const int backPicButton = 2130968678;
			
			// aapt resource value: 0x7f0400de
			public const int backWorkoutButton = 2130968798;
			
			// aapt resource value: 0x7f040003
			public const int bottom = 2130968579;
			
			// aapt resource value: 0x7f0400c2
			public const int bottomHud = 2130968770;
			
			// aapt resource value: 0x7f0400b2
			public const int buttonManageSubscriptions = 2130968754;
			
			// aapt resource value: 0x7f0400b3
			public const int buttonReset = 2130968755;
			
			// aapt resource value: 0x7f040085
			public const int buttonRestoreSubscriptions = 2130968709;
			
			// aapt resource value: 0x7f0400d0
			public const int buttonSubscribeWorkout = 2130968784;
			
			// aapt resource value: 0x7f040009
			public const int cellContainer = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int cellText = 2130968586;
			
			// aapt resource value: 0x7f040012
			public const int checkBox1 = 2130968594;
			
			// aapt resource value: 0x7f0400c4
			public const int circuitText = 2130968772;
			
			// aapt resource value: 0x7f040047
			public const int classesTitle = 2130968647;
			
			// aapt resource value: 0x7f0400dd
			public const int closeWorkoutButton = 2130968797;
			
			// aapt resource value: 0x7f04002a
			public const int com_facebook_body_frame = 2130968618;
			
			// aapt resource value: 0x7f04002c
			public const int com_facebook_button_xout = 2130968620;
			
			// aapt resource value: 0x7f04001a
			public const int com_facebook_login_activity_progress_bar = 2130968602;
			
			// aapt resource value: 0x7f040019
			public const int com_facebook_picker_activity_circle = 2130968601;
			
			// aapt resource value: 0x7f04001c
			public const int com_facebook_picker_checkbox = 2130968604;
			
			// aapt resource value: 0x7f040020
			public const int com_facebook_picker_checkbox_stub = 2130968608;
			
			// aapt resource value: 0x7f040024
			public const int com_facebook_picker_divider = 2130968612;
			
			// aapt resource value: 0x7f040023
			public const int com_facebook_picker_done_button = 2130968611;
			
			// aapt resource value: 0x7f04001d
			public const int com_facebook_picker_image = 2130968605;
			
			// aapt resource value: 0x7f040021
			public const int com_facebook_picker_list_section_header = 2130968609;
			
			// aapt resource value: 0x7f040018
			public const int com_facebook_picker_list_view = 2130968600;
			
			// aapt resource value: 0x7f04001e
			public const int com_facebook_picker_profile_pic_stub = 2130968606;
			
			// aapt resource value: 0x7f04001b
			public const int com_facebook_picker_row_activity_circle = 2130968603;
			
			// aapt resource value: 0x7f040029
			public const int com_facebook_picker_search_text = 2130968617;
			
			// aapt resource value: 0x7f04001f
			public const int com_facebook_picker_title = 2130968607;
			
			// aapt resource value: 0x7f040026
			public const int com_facebook_picker_title_bar = 2130968614;
			
			// aapt resource value: 0x7f040025
			public const int com_facebook_picker_title_bar_stub = 2130968613;
			
			// aapt resource value: 0x7f040022
			public const int com_facebook_picker_top_bar = 2130968610;
			
			// aapt resource value: 0x7f040028
			public const int com_facebook_search_bar_view = 2130968616;
			
			// aapt resource value: 0x7f04002e
			public const int com_facebook_tooltip_bubble_view_bottom_pointer = 2130968622;
			
			// aapt resource value: 0x7f04002d
			public const int com_facebook_tooltip_bubble_view_text_body = 2130968621;
			
			// aapt resource value: 0x7f04002b
			public const int com_facebook_tooltip_bubble_view_top_pointer = 2130968619;
			
			// aapt resource value: 0x7f040031
			public const int com_facebook_usersettingsfragment_login_button = 2130968625;
			
			// aapt resource value: 0x7f04002f
			public const int com_facebook_usersettingsfragment_logo_image = 2130968623;
			
			// aapt resource value: 0x7f040030
			public const int com_facebook_usersettingsfragment_profile_name = 2130968624;
			
			// aapt resource value: 0x7f04009f
			public const int content_frame = 2130968735;
			
			// aapt resource value: 0x7f040070
			public const int dateText = 2130968688;
			
			// aapt resource value: 0x7f04007d
			public const int dayText = 2130968701;
			
			// aapt resource value: 0x7f0400c9
			public const int dayTitle = 2130968777;
			
			// aapt resource value: 0x7f040073
			public const int descText = 2130968691;
			
			// aapt resource value: 0x7f040017
			public const int descriptionText = 2130968599;
			
			// aapt resource value: 0x7f040042
			public const int dialogText1 = 2130968642;
			
			// aapt resource value: 0x7f040043
			public const int dialogText2 = 2130968643;
			
			// aapt resource value: 0x7f0400c8
			public const int digestLayout = 2130968776;
			
			// aapt resource value: 0x7f040081
			public const int divider = 2130968705;
			
			// aapt resource value: 0x7f040040
			public const int doneBtn = 2130968640;
			
			// aapt resource value: 0x7f0400d8
			public const int downloadStatus = 2130968792;
			
			// aapt resource value: 0x7f0400d9
			public const int downloadStatusText = 2130968793;
			
			// aapt resource value: 0x7f04009e
			public const int drawerLayout = 2130968734;
			
			// aapt resource value: 0x7f040039
			public const int dumbbellTextView = 2130968633;
			
			// aapt resource value: 0x7f0400ae
			public const int email = 2130968750;
			
			// aapt resource value: 0x7f040096
			public const int emailCell = 2130968726;
			
			// aapt resource value: 0x7f04009b
			public const int emailEntry = 2130968731;
			
			// aapt resource value: 0x7f040098
			public const int emailLoginBtn = 2130968728;
			
			// aapt resource value: 0x7f0400aa
			public const int englishRadioBtn = 2130968746;
			
			// aapt resource value: 0x7f040033
			public const int enterDataText = 2130968627;
			
			// aapt resource value: 0x7f040034
			public const int entryContainer = 2130968628;
			
			// aapt resource value: 0x7f04006f
			public const int entryData = 2130968687;
			
			// aapt resource value: 0x7f0400d5
			public const int exerciseName = 2130968789;
			
			// aapt resource value: 0x7f0400a5
			public const int feelingText = 2130968741;
			
			// aapt resource value: 0x7f040052
			public const int filesList = 2130968658;
			
			// aapt resource value: 0x7f040051
			public const int filesTitle = 2130968657;
			
			// aapt resource value: 0x7f0400b0
			public const int fitlevel = 2130968752;
			
			// aapt resource value: 0x7f040099
			public const int forgetButton = 2130968729;
			
			// aapt resource value: 0x7f04005f
			public const int forwardButton = 2130968671;
			
			// aapt resource value: 0x7f0400e0
			public const int forwardWorkoutButton = 2130968800;
			
			// aapt resource value: 0x7f040032
			public const int frameLayout1 = 2130968626;
			
			// aapt resource value: 0x7f040064
			public const int frontPic = 2130968676;
			
			// aapt resource value: 0x7f0400a6
			public const int gaspBtn = 2130968742;
			
			// aapt resource value: 0x7f0400af
			public const int gender = 2130968751;
			
			// aapt resource value: 0x7f0400bc
			public const int heartView = 2130968764;
			
			// aapt resource value: 0x7f040076
			public const int homeContainer = 2130968694;
			
			// aapt resource value: 0x7f040075
			public const int homeFrame = 2130968693;
			
			// aapt resource value: 0x7f040049
			public const int homeworkCell = 2130968649;
			
			// aapt resource value: 0x7f04004e
			public const int howitworksList = 2130968654;
			
			// aapt resource value: 0x7f04004d
			public const int howitworksTitle = 2130968653;
			
			// aapt resource value: 0x7f04006a
			public const int inchesText1 = 2130968682;
			
			// aapt resource value: 0x7f04006d
			public const int inchesText2 = 2130968685;
			
			// aapt resource value: 0x7f040044
			public const int include = 2130968644;
			
			// aapt resource value: 0x7f040077
			public const int include1 = 2130968695;
			
			// aapt resource value: 0x7f0400a0
			public const int indicator = 2130968736;
			
			// aapt resource value: 0x7f040014
			public const int inputEntry = 2130968596;
			
			// aapt resource value: 0x7f040013
			public const int inputTitle = 2130968595;
			
			// aapt resource value: 0x7f040080
			public const int instructionsText = 2130968704;
			
			// aapt resource value: 0x7f04007e
			public const int introView = 2130968702;
			
			// aapt resource value: 0x7f040007
			public const int large = 2130968583;
			
			// aapt resource value: 0x7f0400c7
			public const int largeTimer = 2130968775;
			
			// aapt resource value: 0x7f04006b
			public const int lbsText1 = 2130968683;
			
			// aapt resource value: 0x7f04006e
			public const int lbsText2 = 2130968686;
			
			// aapt resource value: 0x7f0400a3
			public const int leftDrawer = 2130968739;
			
			// aapt resource value: 0x7f040053
			public const int lessonsTitle = 2130968659;
			
			// aapt resource value: 0x7f04000c
			public const int linearLayout1 = 2130968588;
			
			// aapt resource value: 0x7f040015
			public const int linearLayout2 = 2130968597;
			
			// aapt resource value: 0x7f04000f
			public const int linearLayout3 = 2130968591;
			
			// aapt resource value: 0x7f04009a
			public const int linearLayout4 = 2130968730;
			
			// aapt resource value: 0x7f040036
			public const int linearLayout5 = 2130968630;
			
			// aapt resource value: 0x7f040038
			public const int linearLayout6 = 2130968632;
			
			// aapt resource value: 0x7f040054
			public const int linearList = 2130968660;
			
			// aapt resource value: 0x7f040090
			public const int loadingBar = 2130968720;
			
			// aapt resource value: 0x7f04004a
			public const int loadingOverlay = 2130968650;
			
			// aapt resource value: 0x7f040091
			public const int loadingText = 2130968721;
			
			// aapt resource value: 0x7f040067
			public const int logButton = 2130968679;
			
			// aapt resource value: 0x7f040094
			public const int loginEmailBtn = 2130968724;
			
			// aapt resource value: 0x7f040093
			public const int loginFacebookBtn = 2130968723;
			
			// aapt resource value: 0x7f04009d
			public const int loginMainFragment = 2130968733;
			
			// aapt resource value: 0x7f040068
			public const int longerView = 2130968680;
			
			// aapt resource value: 0x7f0400a2
			public const int mainLoadingOverlay = 2130968738;
			
			// aapt resource value: 0x7f04000d
			public const int mainText = 2130968589;
			
			// aapt resource value: 0x7f0400d3
			public const int meterBg = 2130968787;
			
			// aapt resource value: 0x7f0400d2
			public const int meterContainer = 2130968786;
			
			// aapt resource value: 0x7f0400ce
			public const int meterFrame = 2130968782;
			
			// aapt resource value: 0x7f0400c3
			public const int meterLayout = 2130968771;
			
			// aapt resource value: 0x7f0400d4
			public const int meterTop = 2130968788;
			
			// aapt resource value: 0x7f0400ab
			public const int metricRadioBtn = 2130968747;
			
			// aapt resource value: 0x7f0400b6
			public const int minRest = 2130968758;
			
			// aapt resource value: 0x7f0400b7
			public const int minWarmRest = 2130968759;
			
			// aapt resource value: 0x7f040058
			public const int monthButton = 2130968664;
			
			// aapt resource value: 0x7f0400d6
			public const int movementDetails = 2130968790;
			
			// aapt resource value: 0x7f0400c6
			public const int movementTimer = 2130968774;
			
			// aapt resource value: 0x7f040078
			public const int newsTitle = 2130968696;
			
			// aapt resource value: 0x7f040079
			public const int newsView = 2130968697;
			
			// aapt resource value: 0x7f040000
			public const int none = 2130968576;
			
			// aapt resource value: 0x7f040006
			public const int normal = 2130968582;
			
			// aapt resource value: 0x7f040048
			public const int nutritionCell = 2130968648;
			
			// aapt resource value: 0x7f0400a1
			public const int pager = 2130968737;
			
			// aapt resource value: 0x7f040097
			public const int passCell = 2130968727;
			
			// aapt resource value: 0x7f040027
			public const int picker_subtitle = 2130968615;
			
			// aapt resource value: 0x7f040045
			public const int plansTitle = 2130968645;
			
			// aapt resource value: 0x7f0400cd
			public const int playButton = 2130968781;
			
			// aapt resource value: 0x7f0400cc
			public const int playButtonDisabled = 2130968780;
			
			// aapt resource value: 0x7f0400df
			public const int playWorkoutButton = 2130968799;
			
			// aapt resource value: 0x7f04005a
			public const int plotView = 2130968666;
			
			// aapt resource value: 0x7f040084
			public const int productContainer = 2130968708;
			
			// aapt resource value: 0x7f04007b
			public const int progressBar1 = 2130968699;
			
			// aapt resource value: 0x7f04008c
			public const int radioButton1 = 2130968716;
			
			// aapt resource value: 0x7f04008d
			public const int radioButton2 = 2130968717;
			
			// aapt resource value: 0x7f04008e
			public const int radioButton3 = 2130968718;
			
			// aapt resource value: 0x7f04008f
			public const int radioButton4 = 2130968719;
			
			// aapt resource value: 0x7f04008b
			public const int radioGroup1 = 2130968715;
			
			// aapt resource value: 0x7f040046
			public const int recipesCell = 2130968646;
			
			// aapt resource value: 0x7f0400a8
			public const int recoveredBtn = 2130968744;
			
			// aapt resource value: 0x7f0400d7
			public const int recoveryText = 2130968791;
			
			// aapt resource value: 0x7f040095
			public const int registerEmailBtn = 2130968725;
			
			// aapt resource value: 0x7f040010
			public const int relativeLayout1 = 2130968592;
			
			// aapt resource value: 0x7f04003b
			public const int repsEntryContainer = 2130968635;
			
			// aapt resource value: 0x7f04003c
			public const int repsTextEntry = 2130968636;
			
			// aapt resource value: 0x7f04003d
			public const int repsTextView = 2130968637;
			
			// aapt resource value: 0x7f0400cb
			public const int resetButton = 2130968779;
			
			// aapt resource value: 0x7f04009c
			public const int resetPassButton = 2130968732;
			
			// aapt resource value: 0x7f040087
			public const int restTopText = 2130968711;
			
			// aapt resource value: 0x7f040088
			public const int restUpNextText = 2130968712;
			
			// aapt resource value: 0x7f04003e
			public const int resultsContainer = 2130968638;
			
			// aapt resource value: 0x7f040074
			public const int saveButton = 2130968692;
			
			// aapt resource value: 0x7f0400e3
			public const int saveMenuItem = 2130968803;
			
			// aapt resource value: 0x7f04004c
			public const int scrollView1 = 2130968652;
			
			// aapt resource value: 0x01010000
			public const int settingsCellText = 16842752;
			
			// aapt resource value: 0x7f04008a
			public const int settingsListView = 2130968714;
			
			// aapt resource value: 0x7f040065
			public const int sidePicButton = 2130968677;
			
			// aapt resource value: 0x7f040005
			public const int small = 2130968581;
			
			// aapt resource value: 0x7f0400e1
			public const int soundWorkoutButton = 2130968801;
			
			// aapt resource value: 0x7f040092
			public const int staging = 2130968722;
			
			// aapt resource value: 0x7f0400e4
			public const int startWorkoutMenuItem = 2130968804;
			
			// aapt resource value: 0x7f04007c
			public const int streakView = 2130968700;
			
			// aapt resource value: 0x7f0400b1
			public const int subExpires = 2130968753;
			
			// aapt resource value: 0x7f0400cf
			public const int subscribeText = 2130968783;
			
			// aapt resource value: 0x7f0400da
			public const int subscriptionOverlay = 2130968794;
			
			// aapt resource value: 0x7f0400db
			public const int summaryList = 2130968795;
			
			// aapt resource value: 0x7f04000b
			public const int textView1 = 2130968587;
			
			// aapt resource value: 0x7f040056
			public const int timeGroup = 2130968662;
			
			// aapt resource value: 0x7f0400ca
			public const int timeRemaining = 2130968778;
			
			// aapt resource value: 0x7f0400c5
			public const int timerText = 2130968773;
			
			// aapt resource value: 0x7f040089
			public const int tipContainer = 2130968713;
			
			// aapt resource value: 0x7f0400dc
			public const int tipText = 2130968796;
			
			// aapt resource value: 0x7f040060
			public const int titleText = 2130968672;
			
			// aapt resource value: 0x7f040069
			public const int titleText1 = 2130968681;
			
			// aapt resource value: 0x7f04006c
			public const int titleText2 = 2130968684;
			
			// aapt resource value: 0x7f04007f
			public const int titleTextIntro = 2130968703;
			
			// aapt resource value: 0x7f04003f
			public const int tooEasyBtn = 2130968639;
			
			// aapt resource value: 0x7f040041
			public const int tooHardBtn = 2130968641;
			
			// aapt resource value: 0x7f040004
			public const int top = 2130968580;
			
			// aapt resource value: 0x7f0400bd
			public const int trainerText = 2130968765;
			
			// aapt resource value: 0x7f0400bb
			public const int trainerView = 2130968763;
			
			// aapt resource value: 0x7f040001
			public const int triangle = 2130968577;
			
			// aapt resource value: 0x7f04005b
			public const int typeGroup = 2130968667;
			
			// aapt resource value: 0x7f040002
			public const int underline = 2130968578;
			
			// aapt resource value: 0x7f0400b5
			public const int units = 2130968757;
			
			// aapt resource value: 0x7f0400b4
			public const int unitsHeader = 2130968756;
			
			// aapt resource value: 0x7f0400a9
			public const int unitsRadioGroup = 2130968745;
			
			// aapt resource value: 0x7f04003a
			public const int unitsTextView = 2130968634;
			
			// aapt resource value: 0x7f0400ad
			public const int user = 2130968749;
			
			// aapt resource value: 0x7f0400ac
			public const int userHeader = 2130968748;
			
			// aapt resource value: 0x7f04000e
			public const int valueText = 2130968590;
			
			// aapt resource value: 0x7f0400bf
			public const int videoContainer = 2130968767;
			
			// aapt resource value: 0x7f040055
			public const int videoView = 2130968661;
			
			// aapt resource value: 0x7f040086
			public const int viewStub1 = 2130968710;
			
			// aapt resource value: 0x7f0400ba
			public const int volumeBar = 2130968762;
			
			// aapt resource value: 0x7f0400b9
			public const int volumeCheck = 2130968761;
			
			// aapt resource value: 0x7f0400b8
			public const int volumeHeader = 2130968760;
			
			// aapt resource value: 0x7f04005d
			public const int waistButton = 2130968669;
			
			// aapt resource value: 0x7f040072
			public const int waistLog = 2130968690;
			
			// aapt resource value: 0x7f040063
			public const int waistText = 2130968675;
			
			// aapt resource value: 0x7f04004b
			public const int webView = 2130968651;
			
			// aapt resource value: 0x7f040057
			public const int weekButton = 2130968663;
			
			// aapt resource value: 0x7f040061
			public const int weekView = 2130968673;
			
			// aapt resource value: 0x7f040050
			public const int weeksList = 2130968656;
			
			// aapt resource value: 0x7f04004f
			public const int weeksTitle = 2130968655;
			
			// aapt resource value: 0x7f04005c
			public const int weightButton = 2130968668;
			
			// aapt resource value: 0x7f040035
			public const int weightEntryContainer = 2130968629;
			
			// aapt resource value: 0x7f040071
			public const int weightLog = 2130968689;
			
			// aapt resource value: 0x7f040062
			public const int weightText = 2130968674;
			
			// aapt resource value: 0x7f040037
			public const int weightTextEntry = 2130968631;
			
			// aapt resource value: 0x7f0400a7
			public const int windedBtn = 2130968743;
			
			// aapt resource value: 0x7f0400be
			public const int workoutContainer = 2130968766;
			
			// aapt resource value: 0x7f0400c1
			public const int workoutFragment = 2130968769;
			
			// aapt resource value: 0x7f04007a
			public const int workoutInfo = 2130968698;
			
			// aapt resource value: 0x7f0400d1
			public const int workoutMeter = 2130968785;
			
			// aapt resource value: 0x7f0400c0
			public const int workoutVideoOverlay = 2130968768;
			
			// aapt resource value: 0x7f040083
			public const int workoutsCell = 2130968707;
			
			// aapt resource value: 0x7f0400a4
			public const int workoutsList = 2130968740;
			
			// aapt resource value: 0x7f040059
			public const int yearButton = 2130968665;
			
		}
		
		/// <summary>AUTO-GENERATED class. DO NOT EDIT</summary>
		public partial class Integer
		{
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Integer()
			{
			}
			
			// aapt resource value: 0x7f070000
			public const int default_circle_indicator_orientation = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int default_title_indicator_footer_indicator_style = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int default_title_indicator_line_position = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int default_underline_indicator_fade_delay = 2131165187;
			
			// aapt resource value: 0x7f070004
			public const int default_underline_indicator_fade_length = 2131165188;
			
		}
		
		/// <summary>AUTO-GENERATED class. DO NOT EDIT</summary>
		public partial class Layout
		{
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}
			
			// aapt resource value: 0x7f030000
			public const int Achievements = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int CellButton = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int CellButtonTwoText = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int CellCheckmark = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int CellTextInput = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int CellTwoText = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int CellTwoTextMultiline = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int CellWorkoutOverview = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int com_facebook_friendpickerfragment = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int com_facebook_login_activity_layout = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int com_facebook_picker_activity_circle_row = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int com_facebook_picker_checkbox = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int com_facebook_picker_image = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int com_facebook_picker_list_row = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int com_facebook_picker_list_section_header = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int com_facebook_picker_search_box = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int com_facebook_picker_title_bar = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int com_facebook_picker_title_bar_stub = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int com_facebook_placepickerfragment = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int com_facebook_placepickerfragment_list_row = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int com_facebook_search_bar_layout = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int com_facebook_tooltip_bubble = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int com_facebook_usersettingsfragment = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int DataEntry = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int DefaultTab = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int DoubleEntryDialog = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int Food = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int FoodDocsView = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int FoodDocuments = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int FoodHomework = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int FoodVideos = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int FoodVidsView = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int Goals = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int GoalsEntry = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int Home = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int InAppPurchase = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int InformationalRest = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int Interview = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int LegalView = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int ListHeader = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int LoadingForeground = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int LoadingOverlay = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int Login = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int LoginEmail = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int LoginForgotPassword = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int LoginMain = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int Main = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int PrevWorkouts = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int PulseView = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int RegisterEmail = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int SettingsInterview = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int SettingsListItem = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int SettingsPage = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int Trainer = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int Water = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int Workout = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int WorkoutDigest = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int WorkoutIntroView = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int WorkoutLockOverlay = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int WorkoutMeter = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int WorkoutMovement = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int WorkoutOverview = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int WorkoutStreakView = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int WorkoutSummary = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int WorkoutTip = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int WorkoutTopHud = 2130903105;
			
		}
		
		/// <summary>AUTO-GENERATED class. DO NOT EDIT</summary>
		public partial class Menu
		{
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Menu()
			{
			}
			
			// aapt resource value: 0x7f0c0000
			public const int DisclaimerMenu = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public const int DocumentsMenu = 2131492865;
			
			// aapt resource value: 0x7f0c0002
			public const int InterviewMenu = 2131492866;
			
			// aapt resource value: 0x7f0c0003
			public const int MainTabMenu = 2131492867;
			
			// aapt resource value: 0x7f0c0004
			public const int WorkoutTabMenu = 2131492868;
			
		}
		
		/// <summary>AUTO-GENERATED class. DO NOT EDIT</summary>
		public partial class String
		{
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private String()
			{
			}
			
			// aapt resource value: 0x7f0a0022
			public const int acceptDisclaimer = 2131361826;
			
			// aapt resource value: 0x7f0a001b
			public const int app_id = 2131361819;
			
			// aapt resource value: 0x7f0a0024
			public const int app_name = 2131361828;
			
			// aapt resource value: 0x7f0a0027
			public const int body_preference_title = 2131361831;
			
			// aapt resource value: 0x7f0a002c
			public const int closeWorkout = 2131361836;
			
			// aapt resource value: 0x7f0a0010
			public const int com_facebook_choose_friends = 2131361808;
			
			// aapt resource value: 0x7f0a0001
			public const int com_facebook_dialogloginactivity_ok_button = 2131361793;
			
			// aapt resource value: 0x7f0a0014
			public const int com_facebook_internet_permission_error_message = 2131361812;
			
			// aapt resource value: 0x7f0a0013
			public const int com_facebook_internet_permission_error_title = 2131361811;
			
			// aapt resource value: 0x7f0a0012
			public const int com_facebook_loading = 2131361810;
			
			// aapt resource value: 0x7f0a0007
			public const int com_facebook_loginview_cancel_action = 2131361799;
			
			// aapt resource value: 0x7f0a0003
			public const int com_facebook_loginview_log_in_button = 2131361795;
			
			// aapt resource value: 0x7f0a0006
			public const int com_facebook_loginview_log_out_action = 2131361798;
			
			// aapt resource value: 0x7f0a0002
			public const int com_facebook_loginview_log_out_button = 2131361794;
			
			// aapt resource value: 0x7f0a0004
			public const int com_facebook_loginview_logged_in_as = 2131361796;
			
			// aapt resource value: 0x7f0a0005
			public const int com_facebook_loginview_logged_in_using_facebook = 2131361797;
			
			// aapt resource value: 0x7f0a0008
			public const int com_facebook_logo_content_description = 2131361800;
			
			// aapt resource value: 0x7f0a0011
			public const int com_facebook_nearby = 2131361809;
			
			// aapt resource value: 0x7f0a000f
			public const int com_facebook_picker_done_button_text = 2131361807;
			
			// aapt resource value: 0x7f0a000d
			public const int com_facebook_placepicker_subtitle_catetory_only_format = 2131361805;
			
			// aapt resource value: 0x7f0a000c
			public const int com_facebook_placepicker_subtitle_format = 2131361804;
			
			// aapt resource value: 0x7f0a000e
			public const int com_facebook_placepicker_subtitle_were_here_only_format = 2131361806;
			
			// aapt resource value: 0x7f0a0017
			public const int com_facebook_requesterror_password_changed = 2131361815;
			
			// aapt resource value: 0x7f0a0019
			public const int com_facebook_requesterror_permissions = 2131361817;
			
			// aapt resource value: 0x7f0a0018
			public const int com_facebook_requesterror_reconnect = 2131361816;
			
			// aapt resource value: 0x7f0a0016
			public const int com_facebook_requesterror_relogin = 2131361814;
			
			// aapt resource value: 0x7f0a0015
			public const int com_facebook_requesterror_web_login = 2131361813;
			
			// aapt resource value: 0x7f0a001a
			public const int com_facebook_tooltip_default = 2131361818;
			
			// aapt resource value: 0x7f0a0009
			public const int com_facebook_usersettingsfragment_log_in_button = 2131361801;
			
			// aapt resource value: 0x7f0a000a
			public const int com_facebook_usersettingsfragment_logged_in = 2131361802;
			
			// aapt resource value: 0x7f0a000b
			public const int com_facebook_usersettingsfragment_not_logged_in = 2131361803;
			
			// aapt resource value: 0x7f0a002b
			public const int dob_preference_title = 2131361835;
			
			// aapt resource value: 0x7f0a0023
			public const int done = 2131361827;
			
			// aapt resource value: 0x7f0a0031
			public const int emailDocs = 2131361841;
			
			// aapt resource value: 0x7f0a001f
			public const int interview_title = 2131361823;
			
			// aapt resource value: 0x7f0a0000
			public const int library_name = 2131361792;
			
			// aapt resource value: 0x7f0a001e
			public const int login_title = 2131361822;
			
			// aapt resource value: 0x7f0a001c
			public const int main_title = 2131361820;
			
			// aapt resource value: 0x7f0a002f
			public const int nextMovement = 2131361839;
			
			// aapt resource value: 0x7f0a002e
			public const int playMovement = 2131361838;
			
			// aapt resource value: 0x7f0a002d
			public const int previousMovement = 2131361837;
			
			// aapt resource value: 0x7f0a0032
			public const int printDocs = 2131361842;
			
			// aapt resource value: 0x7f0a0021
			public const int saveInterview = 2131361825;
			
			// aapt resource value: 0x7f0a0030
			public const int soundMovement = 2131361840;
			
			// aapt resource value: 0x7f0a001d
			public const int startWorkoutInterview = 2131361821;
			
			// aapt resource value: 0x7f0a0026
			public const int unit_preference_summary = 2131361830;
			
			// aapt resource value: 0x7f0a0025
			public const int unit_preference_title = 2131361829;
			
			// aapt resource value: 0x7f0a002a
			public const int weight_preference_dialog_title = 2131361834;
			
			// aapt resource value: 0x7f0a0029
			public const int weight_preference_summary = 2131361833;
			
			// aapt resource value: 0x7f0a0028
			public const int weight_preference_title = 2131361832;
			
			// aapt resource value: 0x7f0a0020
			public const int workout_title = 2131361824;
			
		}
		
		/// <summary>AUTO-GENERATED class. DO NOT EDIT</summary>
		public partial class Style
		{
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Style()
			{
			}
			
			// aapt resource value: 0x7f090009
			public const int ActionBar_Solid_Fitnessbar = 2131296265;
			
			// aapt resource value: 0x7f09000a
			public const int ActionBar_Transparent_Fitnessbar = 2131296266;
			
			// aapt resource value: 0x7f09000d
			public const int ActionBarTabStyle_Fitnessbar = 2131296269;
			
			// aapt resource value: 0x7f090010
			public const int ActionButton_CloseMode_Fitnessbar = 2131296272;
			
			// aapt resource value: 0x7f09000c
			public const int DropDownListView_Fitnessbar = 2131296268;
			
			// aapt resource value: 0x7f09000e
			public const int DropDownNav_Fitnessbar = 2131296270;
			
			// aapt resource value: 0x7f090012
			public const int FitnessTabPageIndicator = 2131296274;
			
			// aapt resource value: 0x7f090008
			public const int FitnessTheme = 2131296264;
			
			// aapt resource value: 0x7f09000b
			public const int PopupMenu_Fitnessbar = 2131296267;
			
			// aapt resource value: 0x7f09000f
			public const int ProgressBar_Fitnessbar = 2131296271;
			
			// aapt resource value: 0x7f090003
			public const int TextAppearance_TabPageIndicator = 2131296259;
			
			// aapt resource value: 0x7f090011
			public const int Theme_Fitnessbar_Widget = 2131296273;
			
			// aapt resource value: 0x7f090000
			public const int Theme_PageIndicatorDefaults = 2131296256;
			
			// aapt resource value: 0x7f090013
			public const int Theme_Transparent = 2131296275;
			
			// aapt resource value: 0x7f090001
			public const int Widget = 2131296257;
			
			// aapt resource value: 0x7f090004
			public const int Widget_IconPageIndicator = 2131296260;
			
			// aapt resource value: 0x7f090002
			public const int Widget_TabPageIndicator = 2131296258;
			
			// aapt resource value: 0x7f090005
			public const int com_facebook_loginview_default_style = 2131296261;
			
			// aapt resource value: 0x7f090006
			public const int com_facebook_loginview_silver_style = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int tooltip_bubble_text = 2131296263;
			
		}
		
		/// <summary>AUTO-GENERATED class. DO NOT EDIT</summary>
		public partial class Styleable
		{
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Styleable()
			{
			}
			
			public static int[] CirclePageIndicator = new int[]{
					16842948,
					16842964,
					2130771974,
					2130771976,
					2130771978,
					2130771979,
					2130771980,
					2130771981,
					2130771982};
			
			// aapt resource value: 1
			public const int CirclePageIndicator_android_background = 1;
			
			// aapt resource value: 0
			public const int CirclePageIndicator_android_orientation = 0;
			
			// aapt resource value: 2
			public const int CirclePageIndicator_centered = 2;
			
			// aapt resource value: 4
			public const int CirclePageIndicator_fillColor = 4;
			
			// aapt resource value: 5
			public const int CirclePageIndicator_pageColor = 5;
			
			// aapt resource value: 6
			public const int CirclePageIndicator_radius = 6;
			
			// aapt resource value: 7
			public const int CirclePageIndicator_snap = 7;
			
			// aapt resource value: 8
			public const int CirclePageIndicator_strokeColor = 8;
			
			// aapt resource value: 3
			public const int CirclePageIndicator_strokeWidth = 3;
			
			public static int[] LinePageIndicator = new int[]{
					16842964,
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130771983,
					2130771984};
			
			// aapt resource value: 0
			public const int LinePageIndicator_android_background = 0;
			
			// aapt resource value: 1
			public const int LinePageIndicator_centered = 1;
			
			// aapt resource value: 6
			public const int LinePageIndicator_gapWidth = 6;
			
			// aapt resource value: 5
			public const int LinePageIndicator_lineWidth = 5;
			
			// aapt resource value: 2
			public const int LinePageIndicator_selectedColor = 2;
			
			// aapt resource value: 3
			public const int LinePageIndicator_strokeWidth = 3;
			
			// aapt resource value: 4
			public const int LinePageIndicator_unselectedColor = 4;
			
			public static int[] TitlePageIndicator = new int[]{
					16842901,
					16842904,
					16842964,
					2130771975,
					2130771985,
					2130771986,
					2130771987,
					2130771988,
					2130771989,
					2130771990,
					2130771991,
					2130771992,
					2130771993,
					2130771994,
					2130771995};
			
			// aapt resource value: 2
			public const int TitlePageIndicator_android_background = 2;
			
			// aapt resource value: 1
			public const int TitlePageIndicator_android_textColor = 1;
			
			// aapt resource value: 0
			public const int TitlePageIndicator_android_textSize = 0;
			
			// aapt resource value: 4
			public const int TitlePageIndicator_clipPadding = 4;
			
			// aapt resource value: 5
			public const int TitlePageIndicator_footerColor = 5;
			
			// aapt resource value: 8
			public const int TitlePageIndicator_footerIndicatorHeight = 8;
			
			// aapt resource value: 7
			public const int TitlePageIndicator_footerIndicatorStyle = 7;
			
			// aapt resource value: 9
			public const int TitlePageIndicator_footerIndicatorUnderlinePadding = 9;
			
			// aapt resource value: 6
			public const int TitlePageIndicator_footerLineHeight = 6;
			
			// aapt resource value: 10
			public const int TitlePageIndicator_footerPadding = 10;
			
			// aapt resource value: 11
			public const int TitlePageIndicator_linePosition = 11;
			
			// aapt resource value: 12
			public const int TitlePageIndicator_selectedBold = 12;
			
			// aapt resource value: 3
			public const int TitlePageIndicator_selectedColor = 3;
			
			// aapt resource value: 13
			public const int TitlePageIndicator_titlePadding = 13;
			
			// aapt resource value: 14
			public const int TitlePageIndicator_topPadding = 14;
			
			public static int[] UnderlinePageIndicator = new int[]{
					16842964,
					2130771975,
					2130771996,
					2130771997,
					2130771998};
			
			// aapt resource value: 0
			public const int UnderlinePageIndicator_android_background = 0;
			
			// aapt resource value: 3
			public const int UnderlinePageIndicator_fadeDelay = 3;
			
			// aapt resource value: 4
			public const int UnderlinePageIndicator_fadeLength = 4;
			
			// aapt resource value: 2
			public const int UnderlinePageIndicator_fades = 2;
			
			// aapt resource value: 1
			public const int UnderlinePageIndicator_selectedColor = 1;
			
			public static int[] ViewPagerIndicator = new int[]{
					2130771968,
					2130771969,
					2130771970,
					2130771971,
					2130771972,
					2130771973};
			
			// aapt resource value: 0
			public const int ViewPagerIndicator_vpiCirclePageIndicatorStyle = 0;
			
			// aapt resource value: 1
			public const int ViewPagerIndicator_vpiIconPageIndicatorStyle = 1;
			
			// aapt resource value: 2
			public const int ViewPagerIndicator_vpiLinePageIndicatorStyle = 2;
			
			// aapt resource value: 4
			public const int ViewPagerIndicator_vpiTabPageIndicatorStyle = 4;
			
			// aapt resource value: 3
			public const int ViewPagerIndicator_vpiTitlePageIndicatorStyle = 3;
			
			// aapt resource value: 5
			public const int ViewPagerIndicator_vpiUnderlinePageIndicatorStyle = 5;
			
			public static int[] com_facebook_friend_picker_fragment = new int[]{
					2130772006};
			
			// aapt resource value: 0
			public const int com_facebook_friend_picker_fragment_multi_select = 0;
			
			public static int[] com_facebook_login_view = new int[]{
					2130772011,
					2130772012,
					2130772013,
					2130772014};
			
			// aapt resource value: 0
			public const int com_facebook_login_view_confirm_logout = 0;
			
			// aapt resource value: 1
			public const int com_facebook_login_view_fetch_user_info = 1;
			
			// aapt resource value: 2
			public const int com_facebook_login_view_login_text = 2;
			
			// aapt resource value: 3
			public const int com_facebook_login_view_logout_text = 3;
			
			public static int[] com_facebook_picker_fragment = new int[]{
					2130771999,
					2130772000,
					2130772001,
					2130772002,
					2130772003,
					2130772004,
					2130772005};
			
			// aapt resource value: 6
			public const int com_facebook_picker_fragment_done_button_background = 6;
			
			// aapt resource value: 4
			public const int com_facebook_picker_fragment_done_button_text = 4;
			
			// aapt resource value: 1
			public const int com_facebook_picker_fragment_extra_fields = 1;
			
			// aapt resource value: 0
			public const int com_facebook_picker_fragment_show_pictures = 0;
			
			// aapt resource value: 2
			public const int com_facebook_picker_fragment_show_title_bar = 2;
			
			// aapt resource value: 5
			public const int com_facebook_picker_fragment_title_bar_background = 5;
			
			// aapt resource value: 3
			public const int com_facebook_picker_fragment_title_text = 3;
			
			public static int[] com_facebook_place_picker_fragment = new int[]{
					2130772007,
					2130772008,
					2130772009,
					2130772010};
			
			// aapt resource value: 0
			public const int com_facebook_place_picker_fragment_radius_in_meters = 0;
			
			// aapt resource value: 1
			public const int com_facebook_place_picker_fragment_results_limit = 1;
			
			// aapt resource value: 2
			public const int com_facebook_place_picker_fragment_search_text = 2;
			
			// aapt resource value: 3
			public const int com_facebook_place_picker_fragment_show_search_box = 3;
			
			public static int[] com_facebook_profile_picture_view = new int[]{
					2130772015,
					2130772016};
			
			// aapt resource value: 1
			public const int com_facebook_profile_picture_view_is_cropped = 1;
			
			// aapt resource value: 0
			public const int com_facebook_profile_picture_view_preset_size = 0;
			
		}
	}
}
#pragma warning restore 1591
