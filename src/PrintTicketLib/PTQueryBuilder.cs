using System;
using PrintTicketLib.TalbeDex.PrintTicketHandler;
using PrintTicketLib.TalbeDex.Schema;

namespace PrintTicketLib
{
    #region PTQueryBuilder
    /// <summary>
    /// Class that helps constructing a custom query string for GetDevCaps
    /// and PrintTicket Processing.
    /// </summary>
    public class PTQueryBuilder
    {
        #region private static properties
        private static string PTQ_FEATURE_STARTS_WITH =
            @"/{0}:PrintDeviceCapabilities/{0}:Feature[starts-with(@name,'{1}')]";
        /// <summary>
        /// {0} is the framework prefix with its colon, such as "psf:". Features and properties are
        /// found at any depth, so a second AddFeature finds a sub-feature of the first; a scored
        /// property is looked up in the option of the feature before it.
        /// </summary>
        private static string PTQ_FEATURE =
           @"//{0}Feature[@name='{1}']";

        private static string PTQ_PROPERTY =
            @"//{0}Property[@name='{1}']";
        private static string PTQ_SCORED_PROPERTY =
            @"/{0}Option/{0}ScoredProperty[@name='{1}']";

        /// <summary>
        /// The xsi prefix is fixed in this format and is not replaced by the framework prefix, so
        /// the caller's namespace manager must bind xsi.
        /// </summary>
        private static string PTQ_PARAM_REF =
            @"/{0}:PrintDeviceCapabilities/{0}:Feature/{0}:Property/{0}:Value" +
            @"[contains(@xsi:type,'ParameterRefDef') and (@name = '{1}')]";
        private static string PTQ_PARAM_INIT =
            @"//{0}ParameterInit[@name='{1}']";

        /// <summary>
        /// Together with PTQ_OPTION_LH, this format selects the Option of the feature queried so
        /// far whose name starts with the keyword prefix; see AddOption.
        /// </summary>
        private static string PTQ_OPTION_SH =
            @"/{0}Option[starts-with(@name,";
        private static string PTQ_OPTION_LH =
            @"'{1}')]";

        private static string PTQ_OR_NODES =
            @" or @name = ";
        #endregion

        #region private variables
        /// <summary>
        /// These three formats use a fixed scp prefix and leave out the framework prefix the
        /// *OfNamespace methods pass as {0}. {1} takes the keyword length and {2} the keyword text,
        /// neither in quotes, so the text must already be a valid XPath expression.
        /// FrameworkQueryBuilder overrides all three, and its formats are the ones the callers run.
        /// </summary>
        private static readonly string PTQ_FEATURES_IN_NSPACE =
            @"/scp:PrintDeviceCapabilities/scp:Feature" +
            @"[namespace-uri(.)={1} or starts-with(@name,{2})]";
        private static readonly string PTQ_PARAMINITS_IN_NSPACE =
            @"/scp:PrintDeviceCapabilities/scp:ParameterInit" +
            @"[namespace-uri(.)={1} or starts-with(@name,{2})]";
        private static readonly string PTQ_PROP_IN_NSPACE =
            @"/scp:PrintDeviceCapabilities/scp:Feature/scp:Property" +
            @"[namespace-uri(.)={1} or starts-with(@name,{2})]";
        #endregion

        #region property variables
        private string _query;
        private string _frameworkNS;
        #endregion

        /// <summary>
        /// Construct a QueryBuilder with the given framework's namespace
        /// </summary>
        /// <param name="frameworkNS">framework's namespace</param>
        public PTQueryBuilder(string frameworkNS)
        {
            // A null or empty framework prefix makes the constructor throw, so every query always
            // has a non-empty {0}.
            if (frameworkNS != null && frameworkNS.Length > 0)
            {
                _frameworkNS = frameworkNS;
            }

            else
            {
                throw new Exception("Generic Writer is not initialized");
            }
        }

        /// <summary>
        /// Subclasses can override PTQFeatureStartsWith's format
        /// </summary>
        protected virtual string PTQFeatureStartsWith
        {
            get { return PTQ_FEATURE_STARTS_WITH; }
        }

        /// <summary>
        /// Subclasses can override PTQFeature's format
        /// </summary>
        protected virtual string PTQFeature
        {
            get { return PTQ_FEATURE; }
        }

        /// <summary>
        /// Subclasses can override PTQProperty's format
        /// </summary>
        protected virtual string PTQProperty
        {
            get { return PTQ_PROPERTY; }
        }

        /// <summary>
        /// Subclasses can override PTQScoredProperty's format
        /// </summary>
        protected virtual string PTQScoredProperty
        {
            get { return PTQ_SCORED_PROPERTY; }
        }

        /// <summary>
        /// Subclasses can override PTQParamRef's format
        /// </summary>
        protected virtual string PTQParamRef
        {
            get { return PTQ_PARAM_REF; }
        }

        /// <summary>
        /// Subclasses can override PTQParamInit's format
        /// </summary>
        protected virtual string PTQParamInit
        {
            get { return PTQ_PARAM_INIT; }
        }

        /// <summary>
        /// Subclasses can override PTQOptionSH's format
        /// </summary>
        protected virtual string PTQOptionSH
        {
            get { return PTQ_OPTION_SH; }
        }

        /// <summary>
        /// Subclasses can override PTQOptionLH's format
        /// </summary>
        protected virtual string PTQOptionLH
        {
            get { return PTQ_OPTION_LH; }
        }

        /// <summary>
        /// Subclasses can override PTQOrNodes's format
        /// </summary>
        protected virtual string PTQOrNodes
        {
            get { return PTQ_OR_NODES; }
        }

        /// <summary>
        /// Subclasses can override PTQFeaturesInNamespaces's format
        /// </summary>
        protected virtual string PTQFeaturesInNamespace
        {
            get { return PTQ_FEATURES_IN_NSPACE; }
        }

        /// <summary>
        /// Subclasses can override PTQPropertiesInNamespace's format
        /// </summary>
        protected virtual string PTQPropertiesInNamespace
        {
            get { return PTQ_PROP_IN_NSPACE; }
        }

        /// <summary>
        /// Subclasses can override PTQ_PARAMINITS_IN_NSPACE's format
        /// </summary>
        protected virtual string PTQParamInitsInNamespace
        {
            get { return PTQ_PARAMINITS_IN_NSPACE; }
        }

        #region QueryBuilder improvements
        /// <summary>
        /// Clears any previously constructed query string.
        /// </summary>
        public void Clear()
        {
            // _query starts as null before the first call; appending to null in C# gives the same
            // string as appending to "", so Clear is not needed before the first use.
            _query = "";
        }

        /// <summary>
        /// Gets the constructed query string.
        /// </summary>
        /// <param name="query">The query string</param>
        public void GetQuery(out string query)
        {
            query = _query;
        }

        /// <summary>
        /// Add a feature name to the query for the given namespace.
        /// </summary>
        /// <param name="keywordNS">Namespace for the Feature Name</param>
        /// <param name="featureName">Feature Name</param>
        public void AddFeature(string keywordNS, string featureName)
        {
            // Each Add call appends one more step to _query, so with this class's formats a second
            // call looks below the node the first one found, such as a sub-feature of a feature.
            // FrameworkQueryBuilder's formats start at the root, so its queries take one call each.
            _query += stringBuilder(PTQFeature, keywordNS, featureName);
        }

        /// <summary>
        /// Add a feature name attribute modifier
        /// </summary>
        /// <param name="keywordNS">Namespace for the Feature Name</param>
        /// <param name="featureName">Feature Name</param>
        public void AddFeatureThatStartsWith(string keywordNS, string featureName)
        {
            _query += stringBuilder(PTQFeatureStartsWith, keywordNS, featureName);
        }

        /// <summary>
        /// Add a property name to the query for the given namespace,
        /// with an optional feature Name
        /// </summary>
        /// <param name="keywordNS">Namespace for the Property Name</param>
        /// <param name="propertyName">Property Name</param>
        public void AddProperty(string keywordNS, string propertyName)
        {
            _query += stringBuilder(PTQProperty, keywordNS, propertyName);
        }

        /// <summary>
        /// Add a scored property name to the query for the given namespace.
        /// </summary>
        /// <param name="keywordNS">Namespace for the Scored Property Name</param>
        /// <param name="propertyName">Scored Property Name</param>
        public void AddScoredProperty(string keywordNS, string propertyName)
        {
            _query += stringBuilder(PTQScoredProperty, keywordNS, propertyName);
        }

        /// <summary>
        /// Add a parameter reference to the query for the given namespace
        /// </summary>
        /// <param name="keywordNS">Namespace for the Parameter Reference</param>
        /// <param name="parameterRef">Parameter Reference</param>
        public void AddParamRef(string keywordNS, string parameterRef)
        {
            _query += stringBuilder(PTQParamRef, keywordNS, parameterRef);
        }

        /// <summary>
        /// Add a parameter initializer to the query for the given namespace.
        /// </summary>
        /// <param name="keywordNS">Namespace for the Parameter Initializer</param>
        /// <param name="parameterRef">Parameter Initializer</param>
        public void AddParamInit(string keywordNS, string parameterRef)
        {
            _query += stringBuilder(PTQParamInit, keywordNS, parameterRef);
        }

        /// <summary>
        /// Add an option to the query for the given namespace.
        /// </summary>
        /// <remarks>Use only for 'pickOne'</remarks>
        /// <param name="keywordNS">Namespace for the Option Name</param>
        public void AddOption(string keywordNS)
        {
            // AddOption appends the Option step to the current query. If _query is "A", the
            // result is "A", then the SH step, then the LH test on the keyword prefix; an empty
            // prefix matches an option under any prefix.
            string szLine = string.Format(PTQOptionSH, _frameworkNS);
            _query += szLine;

            szLine = string.Format(PTQOptionLH, _frameworkNS,
                keywordNS, _frameworkNS);
            _query += szLine;
        }

        /// <summary>
        /// Add all features within a namespace to the query for the given namespace.
        /// </summary>
        /// <param name="keywordNS">Namespace for a Feature</param>
        public void AddFeaturesOfNamespace(string keywordNS)
        {
            string nsStr = "";
            // A null keyword throws here before any check; an empty keyword gives length 0 and
            // empty text in the predicate.
            if (keywordNS.Length > 0)
            {
                nsStr += keywordNS;
            }

            // The framework prefix fills {0}, nsStr.Length {1} and nsStr {2}. FrameworkQueryBuilder's
            // formats take {0} as the root element's name and {2} in starts-with, and leave {1} out.
            string line = string.Format(PTQFeaturesInNamespace,
                _frameworkNS, nsStr.Length.ToString(), nsStr);

            _query += line;
        }

        /// <summary>
        /// Add all parameter initializers within a namespace to the query.
        /// </summary>
        /// <param name="keywordNS">TheNamespace for the query</param>
        public void AddParamInitsOfNamespace(string keywordNS)
        {
            string nsStr = "";
            if (keywordNS.Length > 0)
            {
                nsStr += keywordNS;
            }

            string line = string.Format(PTQParamInitsInNamespace,
                _frameworkNS, nsStr.Length.ToString(), nsStr);

            _query += line;
        }

        /// <summary>
        /// Add all properties within a namespace to the query.
        /// </summary>
        /// <param name="keywordNS">The namespace for the properties</param>
        public void AddPropertiesOfNamespace(string keywordNS)
        {
            string nsStr = "";
            if (keywordNS.Length > 0)
            {
                nsStr += keywordNS;
            }

            string line = string.Format(PTQPropertiesInNamespace,
                _frameworkNS, nsStr.Length.ToString(), nsStr);

            _query += line;
        }
        #endregion

        #region helper function
        /// <summary>
        /// Create fully qualified string node from given input parameters
        /// </summary>
        /// <param name="format">Format string</param>
        /// <param name="keywordNS">namespace keyword</param>
        /// <param name="item">item</param>
        /// <returns>Formatted query string</returns>
        private string stringBuilder(string format, string keywordNS, 
            string item)
        {
            string name = "";
            // Keyword and item are joined without a colon, so the caller adds the separator; for
            // example, "psk:" and "JobCopies" give "psk:JobCopies".
            if (keywordNS.Length > 0)
            {
                name += keywordNS;
            }
            name += item;

            // A keyword or item containing a single quote ends the quoted XPath literal early.
            return String.Format(format, _frameworkNS, name);
        }
        #endregion
    }
    #endregion
}
