/*
 * Holds a fixed palette of named BRIRIBEXColor values as public static fields of one static class,
 * which UI code reads through the class name. There are no methods and no shared logic; each field
 * gets its value from its initializer, and nothing in this class changes it afterwards. Colors are
 * grouped by hue into ramps whose suffixes order them by lightness. Several ramps move every
 * component the same way from one step to the next.
 */
namespace pelvario.ui {
	/// <summary>
	/// Classifications of colors according to common associations.
	/// </summary>
	public static class BRIRIBEXCoreColors {
		//Note: Is now library of colors documented here.
		//Obviously happy to add more but better to have the colors
		//ready for use, and documented consistently, even if not used at the moment.
		public static BRIRIBEXColor black = 0;
		/// <summary>
		/// None of these fields is readonly or const, so an assignment from any code replaces the
		/// shared value for every later reader.
		/// </summary>
		public static BRIRIBEXColor white = 255;

		/// <summary>
		/// Like black and white, these greys are set from a single int through BRIRIBEXColor's implicit
		/// conversion. Every other entry uses the three-argument constructor.
		/// </summary>
		public static BRIRIBEXColor gray_8c = 140;
		public static BRIRIBEXColor gray_dc = 220;

		/// <summary>
		/// Eight grey steps run from 33 to 245. Neighbouring steps differ by 30 to 34, except the
		/// last, which is 23 above gray_lightest. gray_dc at 220 sits only 2 below gray_lightest at
		/// 222.
		/// </summary>
		public static BRIRIBEXColor gray_darkest = 33;
		public static BRIRIBEXColor gray_darker = 64;
		public static BRIRIBEXColor gray_dark = 94;
		public static BRIRIBEXColor gray = 128;
		public static BRIRIBEXColor gray_light = 161;
		public static BRIRIBEXColor gray_lighter = 191;
		public static BRIRIBEXColor gray_lightest = 222;
		public static BRIRIBEXColor gray_lightest_light = 245;


		public static BRIRIBEXColor blue = new BRIRIBEXColor(0,0,255);

		public static BRIRIBEXColor base_blue = new BRIRIBEXColor(65,105,170); //OUTLINES
		
		public static BRIRIBEXColor blue_light_dark = new BRIRIBEXColor(154,177,214);
		public static BRIRIBEXColor blue_light_dark_saturated = new BRIRIBEXColor(114,152,214);
		public static BRIRIBEXColor blue_light = new BRIRIBEXColor(194,214,246);
		public static BRIRIBEXColor blue_light_light = new BRIRIBEXColor(212,225,246);
		public static BRIRIBEXColor blue_light_lighter = new BRIRIBEXColor(230,239,255);

		public static BRIRIBEXColor blue_light_alternate = new BRIRIBEXColor(166,186,255);
		public static BRIRIBEXColor blue_light_alternate_light = new BRIRIBEXColor(217,217,255);
		public static BRIRIBEXColor blue_pale_light = new BRIRIBEXColor(242,247,255);

		public static BRIRIBEXColor blue_dark = new BRIRIBEXColor(26,52,93);
		public static BRIRIBEXColor blue_dark_light = new BRIRIBEXColor(46,91,163);
		public static BRIRIBEXColor blue_dark_lighter_pale = new BRIRIBEXColor(99,138,199);

		/// <summary>
		/// Ordered from darkest (41,89,166) to lightest (235,243,255). Every component rises or
		/// holds at each step, and the third holds at 255 from blue_bright_light_dark onward.
		/// </summary>
		public static BRIRIBEXColor blue_bright_darkest = new BRIRIBEXColor(41,89,166);
		public static BRIRIBEXColor blue_bright_darker = new BRIRIBEXColor(57,108,191);
		public static BRIRIBEXColor blue_bright_dark = new BRIRIBEXColor(85,133,212);
		public static BRIRIBEXColor blue_bright = new BRIRIBEXColor(94,152,246);
		public static BRIRIBEXColor blue_bright_light_dark = new BRIRIBEXColor(143,175,255);
		public static BRIRIBEXColor blue_bright_light = new BRIRIBEXColor(166,200,255);
		public static BRIRIBEXColor blue_bright_lighter = new BRIRIBEXColor(214,230,255);
		public static BRIRIBEXColor blue_bright_lightest = new BRIRIBEXColor(235,243,255);

		/// <summary>
		/// Every component rises from blue_grey_dark to blue_grey_lightest, and the three draw
		/// closer together toward the light end: from a spread of 28 at (59,70,87) to 10 at
		/// (222,222,232).
		/// </summary>
		public static BRIRIBEXColor blue_grey_dark = new BRIRIBEXColor(59,70,87);
		public static BRIRIBEXColor blue_grey = new BRIRIBEXColor(126,154,184);
		public static BRIRIBEXColor blue_grey_light = new BRIRIBEXColor(186,191,199);
		public static BRIRIBEXColor blue_grey_lighter = new BRIRIBEXColor(209,215,224);
		public static BRIRIBEXColor blue_grey_lightest = new BRIRIBEXColor(222,222,232);


		/// <summary>
		/// The two darkest steps are written in hex: 0x0A,0x79,0x66 is 10,121,102 and
		/// 0x1b,0x96,0x81 is 27,150,129. The ramp therefore still rises component by component into
		/// cyan_green at 52,163,144.
		/// </summary>
		public static BRIRIBEXColor cyan_green_darker = new BRIRIBEXColor(0x0A,0x79,0x66);
		public static BRIRIBEXColor cyan_green_dark = new BRIRIBEXColor(0x1b, 0x96, 0x81);
		public static BRIRIBEXColor cyan_green = new BRIRIBEXColor(52,163,144);
		public static BRIRIBEXColor cyan_green_light = new BRIRIBEXColor(87,190,173);
		public static BRIRIBEXColor cyan_green_lighter = new BRIRIBEXColor(136,217,203);
		public static BRIRIBEXColor cyan_green_lightest = new BRIRIBEXColor(172,232,222);


		public static BRIRIBEXColor unrelated_green_for_theos_and_deltas_and_nothing_else = new BRIRIBEXColor(209, 255, 209);

		/// <summary>
		/// The first component rises through this group, but the third does not: it dips from 83 to
		/// 46 at green_light_saturated and then climbs to 196.
		/// </summary>
		public static BRIRIBEXColor green_mid = new BRIRIBEXColor(112,163,82);
		public static BRIRIBEXColor green_light_dark = new BRIRIBEXColor(136,163,83);
		public static BRIRIBEXColor green_light_saturated = new BRIRIBEXColor(184,255,46);
		public static BRIRIBEXColor green_light = new BRIRIBEXColor(212,255,128);
		public static BRIRIBEXColor green_light_light_saturated = new BRIRIBEXColor(215,255,138);
		public static BRIRIBEXColor green_light_light = new BRIRIBEXColor(235,255,196);

		public static BRIRIBEXColor green_dark = new BRIRIBEXColor(97,119,34);
		public static BRIRIBEXColor green_pale_dark = new BRIRIBEXColor(172,207,104);
		public static BRIRIBEXColor green_bright_darker = new BRIRIBEXColor(81,135,0);
		public static BRIRIBEXColor green_bright_dark = new BRIRIBEXColor(96,161,0);
		public static BRIRIBEXColor green_bright = new BRIRIBEXColor(124, 207,0);
		public static BRIRIBEXColor green_bright_light = new BRIRIBEXColor(223,242,194);
		public static BRIRIBEXColor green = new BRIRIBEXColor(0,192,0);

		public static BRIRIBEXColor green_p_light = new BRIRIBEXColor(153,238,144);
		public static BRIRIBEXColor green_dark_light = new BRIRIBEXColor(37,93,37);

		/// <summary>
		/// Listed from lightest to darkest. The first component stays at 255 down to red, then
		/// drops to 192 and 160 while the other two stay at 0.
		/// </summary>
		public static BRIRIBEXColor red_lighter = new BRIRIBEXColor(255,217,217);
		public static BRIRIBEXColor red_light = new BRIRIBEXColor(255,166,166);
		public static BRIRIBEXColor red = new BRIRIBEXColor(255,0,0);
		public static BRIRIBEXColor red_dark = new BRIRIBEXColor(192, 0,0);
		public static BRIRIBEXColor red_darker = new BRIRIBEXColor(160,0,0);
		public static BRIRIBEXColor red_pale_dark = new BRIRIBEXColor(230,104,85);
		public static BRIRIBEXColor red_pale = new BRIRIBEXColor(255,191,181);
		public static BRIRIBEXColor red_light_dark = new BRIRIBEXColor(214,154,154);
		public static BRIRIBEXColor red_light_dark_saturated = new BRIRIBEXColor(214,126,126);

		public static BRIRIBEXColor yellow_bright = new BRIRIBEXColor(238, 255, 0);
		public static BRIRIBEXColor yellow_lightest_lightest = new BRIRIBEXColor(255,252,242);
		public static BRIRIBEXColor yellow_lightest = new BRIRIBEXColor(255,236,160);
		public static BRIRIBEXColor yellow_lighter = new BRIRIBEXColor(255,226,116);
		public static BRIRIBEXColor yellow_light = new BRIRIBEXColor(255,221,82);
		public static BRIRIBEXColor yellow = new BRIRIBEXColor(237,199,42);

		/// <summary>
		/// The first component holds at 255 and then falls to 237 and 192. The third rises from 70
		/// to 116 at orange_lightest before falling, so this group is not ordered in every
		/// component.
		/// </summary>
		public static BRIRIBEXColor orange_yellow = new BRIRIBEXColor(255,188,70);
		public static BRIRIBEXColor orange_lightest = new BRIRIBEXColor(255,172, 116);
		public static BRIRIBEXColor orange_light = new BRIRIBEXColor(255,152, 82);
		public static BRIRIBEXColor orange = new BRIRIBEXColor(237,121, 42);
		public static BRIRIBEXColor orange_dark = new BRIRIBEXColor(192, 86, 15);

		public static BRIRIBEXColor purple_light = new BRIRIBEXColor(204,184, 200);

	}
}
