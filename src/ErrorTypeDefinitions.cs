using System;

namespace Vector.DaVinci.PA.EEC.ErrorHandling
{

    /// <summary>
    /// Stores all base error identifications.
    /// </summary>
    public enum ErrorId
    {
        /// <summary>
        /// structure of ECU extract is missing something
        /// </summary>
        M1001,
        /// <summary>
        /// required target name is missing
        /// </summary>
        M1002,
        /// <summary>
        /// null date provided for ECU extract modification data
        /// </summary>
        M1003,
        /// <summary>
        /// null name provided for ECU extract author
        /// </summary>
        M1004,
        /// <summary>
        /// Unknown or unsupported target name for generation
        /// </summary>
        M1005,
        /// <summary>
        /// Attempt to parse application software component raster, set default
        /// </summary>
        M1006,
        /// <summary>
        /// ECU extract did not contain an application software component
        /// </summary>
        M1007,
        /// <summary>
        /// Application software component does not have a task
        /// </summary>
        M1008,
        /// <summary>
        /// shortName was null or empty
        /// </summary>
        M1009,
        /// <summary>
        /// category was null or empty
        /// </summary>
        M1010,
        /// <summary>
        /// no processdesign for component
        /// </summary>
        M1011,
        /// <summary>
        /// labelAccessPoint is not of expected element type
        /// </summary>  
        M1012,
        /// <summary>
        /// An SCB appears to be in the component.
        /// </summary>
        M1013,
        /// <summary>
        /// A CalibrationProvideComSpec appears to be in the component. 
        /// </summary>
        M1014,
        /// <summary>
        /// RequireComSpec is not of expected element type.
        /// </summary>
        M1015,
        /// <summary>
        /// ProvideComSpec is not of expected element type.
        /// </summary>
        M1016,
        /// <summary>
        /// No element for variable encountered
        /// </summary>
        M1017,
        /// <summary>
        /// A PortPrototype does not have a name.
        /// </summary>
        X1001,
        /// <summary>
        /// For a SwComponentPrototype no prototype description was found.
        /// </summary>
        X1002,
        /// <summary>
        /// Switchcase block is missing a case statement
        /// </summary>
        X1003,
        /// <summary>
        /// Element is too complex
        /// </summary>
        X1004,
        /// <summary>
        /// No key label in element 
        /// </summary>
        X1005,
        /// <summary>
        /// Could not parse key 
        /// </summary>
        X1006,
        /// <summary>
        /// No data object properties for value
        /// </summary>
        X1007,
        /// <summary>
        /// No Value for value
        /// </summary>
        X1008,
        /// <summary>
        /// unresolved case
        /// </summary>
        X1009,
        /// <summary>
        /// Object is not of expected type.
        /// </summary>
        X1010,
        /// <summary>
        /// Could not find data variable
        /// </summary>
        E1001,
        /// <summary>
        /// ECU extract only had a hex file buffer.
        /// </summary>
        E1002,
    }


    /// <summary>
    /// Enumerates severity levels for errors and warnings.
    /// </summary>
    public enum ErrorSeverityType
    {
        /// <summary>
        /// eFatal=fatal, converter won't generate any output files
        /// </summary>
        eFatal,

        /// <summary>
        /// eError=high severity; generated output files may not correctly match input files
        /// </summary>
        eError,

        /// <summary>
        /// eWarning=lower severity, output files should generally match input files
        /// </summary>
        eWarning,

        /// <summary>
        /// eInformation=Not severe, not output by default, just informational
        /// </summary>
        eInformation,

        /// <summary>
        /// eNothing=null value. Not serious.
        /// </summary>
        eNothing,
    }
}
