using PrintTicketLib;
using PrintTicketLib.TalbeDex.PrintTicketHandler;
using PrintTicketLib.TalbeDex.Schema;

namespace QueryBuilders
{
    #region query builder for device capabilities
    /// <summary>
    /// Class that helps constructing a custom query string for GetDevCaps
    /// </summary>
    class FrameworkQueryBuilder : PTQueryBuilder
    {
        /// <summary>
        /// Construct a QueryBuilder with the given framework's namespace
        /// </summary>
        /// <param name="frameworkNS">framework's namespace</param>
        public FrameworkQueryBuilder(string frameworkNS)
            : base(frameworkNS)
        {
        }

        /// <summary>
        /// {0} takes the name of the root element, which is given to the constructor; the
        /// elements are in the framework namespace under the psf prefix, so the caller's namespace
        /// manager must bind psf.
        /// </summary>
        private static readonly string DCQ_FEATURE_STARTS_WITH =
            @"/psf:{0}/psf:Feature[starts-with(@name,'{1}')]";
        private static readonly string DCQ_FEATURE =
            @"/psf:{0}/psf:Feature[@name='{1}']";

        private static readonly string DCQ_PROPERTY =
           @"/{0}:PrintDeviceCapabilities/{0}:Feature/{0}:Property[@name='{1}']";
        private static readonly string DCQ_SCORED_PROPERTY =
            @"/{0}:PrintDeviceCapabilities/{0}:ScoredProperty[@name='{1}']";

        private static readonly string DCQ_PARAM_REF =
            @"/{0}:PrintDeviceCapabilities/{0}:Feature/{0}:Property/{0}:Value" +
            @"[contains(@xsi:type,'ParameterRefDef') and (@name = '{1}')]";
        private static readonly string DCQ_PARAM_INIT =
            @"/psf:{0}/psf:ParameterInit[@name='{1}']";

        private static readonly string DCQ_OPTION_SH =
            @"/{0}:PrintDeviceCapabilities/{0}:Feature/{0}:Option[@name = ";
        private static readonly string DCQ_OPTION_LH =
            @"'{0}:{1}']/{2}:ScoredProperty";

        /// <summary>
        /// These take the root name in {0}, the keyword length in {1} and the keyword text in {2},
        /// and select the nodes whose names start with the keyword.
        /// </summary>
        private static readonly string DCQ_FEATURES_IN_NSPACE =
            @"/psf:{0}/psf:Feature" +
            @"[starts-with(@name,'{2}')]";
        private static readonly string DCQ_PARAMINITS_IN_NSPACE =
            @"/psf:{0}/psf:ParameterInit" +
            @"[starts-with(@name,'{2}')]";
        private static readonly string DCQ_PROPS_IN_NSPACE =
            @"/psf:{0}/psf:Property" +
            @"[starts-with(@name,'{2}')]";

        #region public methods
        /// <summary>
        /// Subclasses can override PTQFeatureStartsWith's format
        /// </summary>
        protected override string PTQFeatureStartsWith
        {
            // PTQOrNodes is not overridden, so the base " or @name = " separator is still used by
            // AddOption.
            get { return DCQ_FEATURE_STARTS_WITH; }
        }

        /// <summary>
        /// Subclasses can override PTQFeature's format
        /// </summary>
        protected override string PTQFeature
        {
            get { return DCQ_FEATURE; }
        }

        /// <summary>
        /// Subclasses can override PTQProperty's format
        /// </summary>
        protected override string PTQProperty
        {
            get { return DCQ_PROPERTY; }
        }

        /// <summary>
        /// Subclasses can override PTQScoredProperty's format
        /// </summary>
        protected override string PTQScoredProperty
        {
            get { return DCQ_SCORED_PROPERTY; }
        }

        /// <summary>
        /// Subclasses can override PTQParamRef's format
        /// </summary>
        protected override string PTQParamRef
        {
            get { return DCQ_PARAM_REF; }
        }

        /// <summary>
        /// Subclasses can override PTQParamInit's format
        /// </summary>
        protected override string PTQParamInit
        {
            get { return DCQ_PARAM_INIT; }
        }

        /// <summary>
        /// Subclasses can override PTQOptionSH's format
        /// </summary>
        protected override string PTQOptionSH
        {
            get { return DCQ_OPTION_SH; }
        }

        /// <summary>
        /// Subclasses can override PTQOptionLH's format
        /// </summary>
        protected override string PTQOptionLH
        {
            get { return DCQ_OPTION_LH; }
        }

        /// <summary>
        /// Subclasses can override PTQFeaturesInNamespace's format
        /// </summary>
        protected override string PTQFeaturesInNamespace
        {
            get { return DCQ_FEATURES_IN_NSPACE; }
        }

        /// <summary>
        /// Subclasses can override PTQPropertiesInNamespace's format
        /// </summary>
        protected override string PTQPropertiesInNamespace
        {
            get { return DCQ_PROPS_IN_NSPACE; }
        }

        /// <summary>
        /// Subclasses can override DCPTQ_PARAMINITS_IN_NSPACE's format
        /// </summary>
        protected override string PTQParamInitsInNamespace
        {
            get { return DCQ_PARAMINITS_IN_NSPACE; }
        }
        #endregion
    }
    #endregion
}
