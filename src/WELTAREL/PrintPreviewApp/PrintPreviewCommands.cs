/*
 * Defines the application's routed commands as shared static instances that menus, buttons and key
 * bindings reference and that CommandBindings handle. The static constructor creates every one of
 * them the first time the class is touched. The private setters keep them from being replaced, so
 * each command stays the same object afterwards. Most are RoutedUICommand objects whose display
 * text comes from LocalizationData.Query and whose name comes from a resource string. Ten are
 * unnamed RoutedUICommand instances and four are plain RoutedCommand objects without display text.
 */
namespace WELTAREL.PrintPreviewApp
{
	using WELTAREL.PrintPreview.Localization;
	using System.Windows.Input;

	public static class PrintPreviewCommands
	{
		/// <summary>
		/// Identity matters here. A CommandBinding matches by instance, so handlers and invokers
		/// must both refer to this property, not to a new command with the same name.
		/// </summary>
		public static ICommand Print { get; private set; }

		public static ICommand TrialPrint { get; private set; }

		public static ICommand CancelJob { get; private set; }

		public static ICommand OpenMergeJobDialog { get; private set; }

		public static ICommand OpenPrintPreferences { get; private set; }

		public static ICommand Exit { get; private set; }

		public static ICommand GoToFirstPage { get; private set; }

		public static ICommand GoToPreviousPage { get; private set; }

		public static ICommand GoToNextPage { get; private set; }

		public static ICommand GoToLastPage { get; private set; }

		public static ICommand GoToSpecifiedPage { get; private set; }

		public static ICommand ZoomToSpecifiedLevel { get; private set; }

		public static ICommand ZoomTo100 { get; private set; }

		public static ICommand ZoomToFitPage { get; private set; }

		public static ICommand ZoomToFitWidth { get; private set; }

		public static ICommand ZoomToFitHeight { get; private set; }

		public static ICommand RotateRight90 { get; private set; }

		public static ICommand RotateLeft90 { get; private set; }

		public static ICommand Rotate180 { get; private set; }

		public static ICommand ResetToDefault { get; private set; }

		/// <summary>
		/// ZoomIn, ZoomOut and the four Pan commands get no text, name or owner type in the static
		/// constructor. They have no label of their own and are told apart only by object identity.
		/// </summary>
		public static ICommand ZoomIn { get; private set; }

		public static ICommand ZoomOut { get; private set; }

		public static ICommand PanUp { get; private set; }

		public static ICommand PanDown { get; private set; }

		public static ICommand PanLeft { get; private set; }

		public static ICommand PanRight { get; private set; }

		public static ICommand SelectPages { get; private set; }

		public static ICommand DeletePages { get; private set; }

		public static ICommand UndoDelete { get; private set; }

		/// <summary>
		/// The four selection-moving commands below are likewise created without text or name.
		/// </summary>
		public static ICommand SelectNextPage { get; private set; }
		public static ICommand SelectPreviousPage { get; private set; }
		public static ICommand AddNextPageToSelection { get; private set; }
		public static ICommand AddPreviousPageToSelection { get; private set; }

		public static ICommand OpenWarningDetails { get; private set; }

		/// <summary>
		/// WarningSettings is a plain RoutedCommand, so, unlike OpenWarningDetails, it carries no
		/// Text for a menu header to pick up.
		/// </summary>
		public static ICommand WarningSettings { get; private set; }

		public static ICommand OpenOptions { get; private set; }

		public static ICommand LaunchHelp { get; private set; }

		public static ICommand LaunchAbout { get; private set; }

		public static ICommand SaveSpoolXps { get; private set; }
		public static ICommand SavePreviewXps { get; private set; }

		/// <summary>
		/// 動作確認用コマンド
		/// </summary>
		public static ICommand Test { get; private set; }

		/// <summary>
		/// Runs once, before the first access to any member. If a resource or localization lookup
		/// throws here, the type fails to initialize and every later access throws
		/// TypeInitializationException. Display text is fetched only at this point, so it stays as
		/// it was at initialization.
		/// </summary>
		static PrintPreviewCommands()
		{
			// Each entry passes the localized display text, a command name and the owner type. The
			// names come from the same resource accessors that serve as keys in
			// LocalizationDummySource.
			PrintPreviewCommands.Print = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfh()), Localization.StringResources.bdi(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.TrialPrint = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfi()), Localization.StringResources.bdk(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.CancelJob = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfj()), Localization.StringResources.bdm(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.OpenMergeJobDialog = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfk()), Localization.StringResources.bdo(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.OpenPrintPreferences = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfl()), Localization.StringResources.bdq(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.Exit = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfm()), Localization.StringResources.bds(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.GoToFirstPage = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfn()), Localization.StringResources.bdu(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.GoToPreviousPage = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfo()), Localization.StringResources.bdw(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.GoToNextPage = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfp()), Localization.StringResources.bdy(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.GoToLastPage = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfq()), Localization.StringResources.bea(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.GoToSpecifiedPage = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfr()), Localization.StringResources.bec(), typeof(PrintPreviewCommands));
			// GoToSpecifiedPage and ZoomToSpecifiedLevel hold no value themselves. Any target page
			// or level must come from the Execute parameter or from the handler's own state.
			PrintPreviewCommands.ZoomToSpecifiedLevel = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfs()), Localization.StringResources.bee(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.ZoomTo100 = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bft()), Localization.StringResources.beg(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.ZoomToFitPage = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfu()), Localization.StringResources.bei(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.ZoomToFitWidth = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfv()), Localization.StringResources.bek(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.ZoomToFitHeight = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfw()), Localization.StringResources.bem(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.RotateRight90 = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfx()), Localization.StringResources.beo(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.RotateLeft90 = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfy()), Localization.StringResources.beq(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.Rotate180 = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bfz()), Localization.StringResources.bes(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.ResetToDefault = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bga()), Localization.StringResources.beu(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.SelectPages = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bgb()), Localization.StringResources.bew(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.DeletePages = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bgc()), Localization.StringResources.bey(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.UndoDelete = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bgd()), Localization.StringResources.bfa(), typeof(PrintPreviewCommands));
			// Parameterless construction leaves the name and text empty, so a menu item bound to
			// any of these ten shows no header unless it sets its own.
			PrintPreviewCommands.SelectNextPage = new RoutedUICommand();
			PrintPreviewCommands.SelectPreviousPage = new RoutedUICommand();
			PrintPreviewCommands.AddNextPageToSelection = new RoutedUICommand();
			PrintPreviewCommands.AddPreviousPageToSelection = new RoutedUICommand();
			PrintPreviewCommands.ZoomIn = new RoutedUICommand();
			PrintPreviewCommands.ZoomOut = new RoutedUICommand();
			PrintPreviewCommands.PanUp = new RoutedUICommand();
			PrintPreviewCommands.PanDown = new RoutedUICommand();
			PrintPreviewCommands.PanLeft = new RoutedUICommand();
			PrintPreviewCommands.PanRight = new RoutedUICommand();
			// The assignments here do not follow declaration order. Each one is independent, so
			// the order has no effect.
			PrintPreviewCommands.OpenWarningDetails = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bge()), Localization.StringResources.bfc(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.OpenOptions = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bmt()), Localization.StringResources.bfe(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.WarningSettings = new RoutedCommand(Localization.StringResources.bgf(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.LaunchHelp = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bgg()), Localization.StringResources.bfg(), typeof(PrintPreviewCommands));
			// LaunchAbout is named by bgi(), which is not among the keys of
			// LocalizationDummySource, unlike the names of the other labelled commands.
			PrintPreviewCommands.LaunchAbout = new RoutedUICommand(LocalizationData.Query(Localization.StringResources.bgh()), Localization.StringResources.bgi(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.SaveSpoolXps = new RoutedCommand(Localization.StringResources.bgj(), typeof(PrintPreviewCommands));
			PrintPreviewCommands.SavePreviewXps = new RoutedCommand(Localization.StringResources.bgk(), typeof(PrintPreviewCommands));
			// Test, the two save commands and WarningSettings all use RoutedCommand. Their name
			// and owner type identify them, but they expose no Text property.
			PrintPreviewCommands.Test = new RoutedCommand(Localization.StringResources.bgl(), typeof(PrintPreviewCommands));
		}
	}
}
