using System;

using PrintTicketLib.TalbeDex.PrintTicketHandler;
using PrintTicketLib.TalbeDex.Schema;

namespace PrintTicketLib
{
    /// <summary>
    /// A container class that represents the Obrefen Print Ticket Schema.
    /// </summary>
    public class ElteVikTicketSchema
    {

        #region Public Class Variables
        /// <summary>
        /// XSD Url for the schema instance
        /// </summary>
        public static readonly string SCHEMA_INST_URI =
            @"http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// XSD Url for the schema definition
        /// </summary>
        public static readonly string SCHEMA_DEF_URI =
            @"http://www.w3.org/2001/XMLSchema";

        /// <summary>
        /// Schema type.
        /// </summary>
        public static readonly string SCHEMA_TYPE = "type";

        /// <summary>
        /// Schema Integer.
        /// </summary>
        public static readonly string SCHEMA_INTEGER = "integer";

        /// <summary>
        /// Schema Decimal.
        /// </summary>
        public static readonly string SCHEMA_DECIMAL = "decimal";

        /// <summary>
        /// Schema String.
        /// </summary>
        public static readonly string SCHEMA_STRING = "string";

        /// <summary>
        /// Schema Qualified Name.
        /// </summary>
        public static readonly string SCHEMA_QNAME = "QName";

        /// <summary>
        /// Schema Conditional.
        /// </summary>
        public static readonly string SCHEMA_CONDITIONAL = "conditional";

        /// <summary>
        /// Default namespace for the framework
        /// </summary>
        public static readonly string FRAMEWORK_URI =
            @"http://schemas.microsoft.com/windows/2003/08/" +
            @"printing/printschemaframework";

        /// <summary>
        /// Default namespace for the public keywords
        /// </summary>
        public static readonly string PUBLIC_KEYWORDS_URI =
            @"http://schemas.microsoft.com/windows/2003/08/" +
            @"printing/printschemakeywords";

        /// <summary>
        /// Deprecated
        /// </summary>
        public static readonly string KEYWORDS_URI = "urn::-";

        /// <summary>
        /// Microsoft namespace for the keywords
        /// </summary>
        public static readonly string MS_KEYWORDS_URI =
            @"http://schemas.microsoft.com/windows/2003/08/printing/" +
            @"printschemakeywords";

        /// <summary>
        /// Print Capabilities: Feature element name.
        /// </summary>
        public static readonly string FEATURE_ELEMENT_NAME = "Feature";

        /// <summary>
        /// Print Capabilities: Option element name.
        /// </summary>
        public static readonly string OPTION_ELEMENT_NAME = "Option";

        /// <summary>
        /// Print Capabilities: Parameter Initializer element name.
        /// </summary>
        public static readonly string PARAM_INIT_ELEMENT_NAME =
            "ParameterInit";

        /// <summary>
        /// Print Capabilities: Parameter Reference element name.
        /// </summary>
        public static readonly string PARAM_REF_ELEMENT_NAME =
            "ParameterRef";

        /// <summary>
        /// Print Capabilities: Parameter Definition element name.
        /// </summary>
        public static readonly string PARAM_DEF_ELEMENT_NAME =
            "ParameterDef";

        /// <summary>
        /// Print Capabilities: Scored Property element name.
        /// </summary>
        public static readonly string SCORED_PROP_ELEMENT_NAME =
            "ScoredProperty";

        /// <summary>
        /// Print Capabilities: Property element name.
        /// </summary>
        public static readonly string PROPERTY_ELEMENT_NAME = "Property";


        /// <summary>
        /// Print Capabilities Element: Value element name.
        /// </summary>
        public static readonly string VALUE_ELEMENT_NAME = "Value";


        /// <summary>
        /// Print Capabilities Name Attribute
        /// </summary>
        public static readonly string
            NAME_ATTRIBUTE_NAME = "name";


        /// <summary>
        /// Print Capabilities Element: 'PickOne' property value
        /// </summary> 
        public static readonly string PICKONE_VALUE_NAME =
            "PickOne";


        /// <summary>
        /// Print Capabilities Element: 'SelectionType' property value
        /// </summary>
        public static readonly string SELECTIONTYPE_VALUE_NAME
            = "SelectionType";


        /// <summary>
        /// Print Capabilities Element: DataType property value
        /// </summary>
        public static readonly string DATATYPE_VALUE_NAME =
            "DataType";

        /// <summary>
        /// Print Capabilities Element: 'DefaultValue' property value
        /// </summary>        
        public static readonly string DEFAULTVAL_VALUE_NAME =
            "DefaultValue";

        /// <summary>
        /// Print Capabilities Element: 'Max' property value
        /// </summary> 
        public static readonly string MAX_VALUE_NAME =
            "Max";

        /// <summary>
        /// Print Capabilities Element: 'Min' property value
        /// </summary> 
        public static readonly string MIN_VALUE_NAME =
            "Min";

        /// <summary>
        /// Print Capabilities Element: 'MaxLength' property value
        /// </summary> 
        public static readonly string MAX_LENGTH_NAME =
            "MaxLength";

        /// <summary>
        /// Print Capabilities Element: 'MinLength' property value
        /// </summary>
        public static readonly string MIN_LENGTH_NAME =
            "MinLength";

        /// <summary>
        /// Print Capabilities Element: 'Multiple' property value
        /// </summary>
        public static readonly string MULTIPLE_VALUE_NAME =
            "Multiple";

        /// <summary>
        /// Print Capabilities Element: 'Mandatory' property value
        /// </summary>
        public static readonly string MANDATORY_VALUE_NAME =
            "Mandatory";


        /// <summary>
        /// Print Capabilities Element: 'UnitType' property value
        /// </summary>
        public static readonly string UNITTYPE_VALUE_NAME =
            "UnitType";


        /// <summary>
        /// Print Capabilities Element: DisplayName property value
        /// </summary>
        public static readonly string DISPLAYNAME_VALUE_NAME =
            "DisplayName";

        /// <summary>
        /// Printer Ticket Body comon node name
        /// </summary>
        public static readonly string PRINTTICKET_NAME = "PrintTicket";

        /// <summary>
        /// Printer Capabilities comon node name
        /// </summary>
        public static readonly string PRINTCAPABILITIES_NAME =
            "PrintCapabilities";

        /// <summary>
        /// Prefix of the Print Ticket root element.
        /// </summary>
        public static readonly string PRINTTICKET_VALUE = "psf";

        /// <summary>
        /// XPath of the root element, whose attributes declare the namespaces.
        /// </summary>
        public static readonly string XPATH_ROOT_NAMESPACE = "/*";

        /// <summary>
        /// Prefix of the namespace declaration attributes.
        /// </summary>
        public static readonly string XPATH_ROOT_NAMESPACE_PREFIX = "xmlns";

        /// <summary>
        /// Leading part of the feature names of each print ticket scope.
        /// </summary>
        public static readonly string parameterJobValue = "Job";
        public static readonly string parameterDocumentValue = "Document";
        public static readonly string parameterPageValue = "Page";

        /// <summary>
        /// Namespace of the features. Hidden string: the value is the member's own name.
        /// </summary>
        public static readonly string FEATURE_NAMESPACE = "FEATURE_NAMESPACE";

        /// <summary>
        /// Devmode keywords. Hidden strings: each value is the member's own name.
        /// </summary>
        public static readonly string DEVMODE_FINISHED = "DEVMODE_FINISHED";
        public static readonly string DEVMODE_FINISHED_NONE = "DEVMODE_FINISHED_NONE";
        public static readonly string DEVMODE_FINISHED_1_POINT_OPT2 = "DEVMODE_FINISHED_1_POINT_OPT2";
        public static readonly string DEVMODE_FINISHED_1_POINT_OPT3 = "DEVMODE_FINISHED_1_POINT_OPT3";
        public static readonly string DEVMODE_FINISHED_1_POINT_OPT4 = "DEVMODE_FINISHED_1_POINT_OPT4";
        public static readonly string DEVMODE_FINISHED_2_POINT_OPT2 = "DEVMODE_FINISHED_2_POINT_OPT2";
        public static readonly string DEVMODE_FINISHED_CENTER_BIND = "DEVMODE_FINISHED_CENTER_BIND";
        public static readonly string DEVMODE_IMG_SHIFT = "DEVMODE_IMG_SHIFT";
        public static readonly string DEVMODE_IMG_SHIFT_NONE = "DEVMODE_IMG_SHIFT_NONE";
        public static readonly string DEVMODE_IMG_SHIFT_CNTRLI = "DEVMODE_IMG_SHIFT_CNTRLI";
        public static readonly string DEVMODE_IMG_SHIFT_PQII = "DEVMODE_IMG_SHIFT_PQII";
        public static readonly string DEVMODE_IMG_SHIFT_INFO = "DEVMODE_IMG_SHIFT_INFO";
        public static readonly string DEVMODE_FEED_DIRECTION = "DEVMODE_FEED_DIRECTION";
        public static readonly string DEVMODE_FEED_DIRECTION_PILE = "DEVMODE_FEED_DIRECTION_PILE";
        public static readonly string DEVMODE_FEED_DIRECTION_PILE_ALTERNATE = "DEVMODE_FEED_DIRECTION_PILE_ALTERNATE";

        /// <summary>
        /// Possible keyword namespaces.
        /// </summary>
        public enum EKeywordNamespaceEnum
        {
            /// <summary>
            /// Min and the public framework namespace share the value 0, so a value of 0 cannot be
            /// told apart from the framework namespace. Max is a bound and not a namespace.
            /// </summary>
            EKeywordNamespaceEnumMin = 0,
            KNMSPublicSchemaFramework = 0,
            KNMSPublicSchemaKeywords = 1,
            KNKMDevmode = 2,
            /// <summary>
            /// The real namespace values run from 0 to 3; range checks should treat
            /// EKeywordNamespaceEnumMax as exclusive.
            /// </summary>
            KNKMEmperor = 3,
            EKeywordNamespaceEnumMax = 4
        }
        #endregion
    }

    #region private static variables
    /// <summary>
    /// A container class that represents the km specific Print Ticket Schema.
    /// </summary>
    public class KMPrintTicketSchema : ElteVikTicketSchema
    {
        /// <summary>
        /// Namespace for the km specific additons.
        /// </summary>
        public static readonly string ADDED_KEYWORDS_URI =
            @"http://www.obrefen.com/iw/2008/addedschemakeywords";
    }
    #endregion
}
