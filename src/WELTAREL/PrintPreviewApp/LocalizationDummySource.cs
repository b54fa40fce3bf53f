/*
 * Looks up strings in a fixed in-memory table of key/value pairs read from the string resources.
 * The table is filled once, on the first use of the class. GetLocalization returns the mapped
 * value, or null for an unknown key.
 */
namespace WELTAREL.PrintPreviewApp
{
	using System.Collections.Generic;

	public class LocalizationDummySource
	{
		/// <summary>
		/// Keys must be distinct, because the collection initializer calls Add. A duplicate would
		/// throw during type initialization, and every later use of the class would then fail with
		/// TypeInitializationException. Many keys, from bdi() through bfg(), are the same resource
		/// accessors that PrintPreviewCommands uses as command names.
		/// </summary>
		private static Dictionary<string, string> localizations = new Dictionary<string, string>{ { Localization.StringResources.bcs(), Localization.StringResources.bct() }, { Localization.StringResources.bcu(), Localization.StringResources.bcv() }, { Localization.StringResources.bcw(), Localization.StringResources.bcx() }, { Localization.StringResources.bcy(), Localization.StringResources.bcz() }, { Localization.StringResources.bda(), Localization.StringResources.bdb() }, { Localization.StringResources.bdc(), Localization.StringResources.bdd() }, { Localization.StringResources.bde(), Localization.StringResources.bdf() }, { Localization.StringResources.bdg(), Localization.StringResources.bdh() }, { Localization.StringResources.bdi(), Localization.StringResources.bdj() }, { Localization.StringResources.bdk(), Localization.StringResources.bdl() }, { Localization.StringResources.bdm(), Localization.StringResources.bdn() }, { Localization.StringResources.bdo(), Localization.StringResources.bdp() }, { Localization.StringResources.bdq(), Localization.StringResources.bdr() }, { Localization.StringResources.bds(), Localization.StringResources.bdt() }, { Localization.StringResources.bdu(), Localization.StringResources.bdv() }, { Localization.StringResources.bdw(), Localization.StringResources.bdx() }, { Localization.StringResources.bdy(), Localization.StringResources.bdz() }, { Localization.StringResources.bea(), Localization.StringResources.beb() }, { Localization.StringResources.bec(), Localization.StringResources.bed() }, { Localization.StringResources.bee(), Localization.StringResources.bef() }, { Localization.StringResources.beg(), Localization.StringResources.beh() }, { Localization.StringResources.bei(), Localization.StringResources.bej() }, { Localization.StringResources.bek(), Localization.StringResources.bel() }, { Localization.StringResources.bem(), Localization.StringResources.ben() }, { Localization.StringResources.beo(), Localization.StringResources.bep() }, { Localization.StringResources.beq(), Localization.StringResources.ber() }, { Localization.StringResources.bes(), Localization.StringResources.bet() }, { Localization.StringResources.beu(), Localization.StringResources.bev() }, { Localization.StringResources.bew(), Localization.StringResources.bex() }, { Localization.StringResources.bey(), Localization.StringResources.bez() }, { Localization.StringResources.bfa(), Localization.StringResources.bfb() }, { Localization.StringResources.bfc(), Localization.StringResources.bfd() }, { Localization.StringResources.bfe(), Localization.StringResources.bff() }, { Localization.StringResources.bfg(), Localization.StringResources.bdh() } };

		/// <summary>
		/// A null key makes ContainsKey throw ArgumentNullException. A missing key returns null
		/// instead of throwing, so callers must handle null.
		/// </summary>
		public static string GetLocalization(string localizationKey)
		{
			if (localizations.ContainsKey(localizationKey))
			{
				return localizations[localizationKey];
			}
			return null;
		}
	}
}
