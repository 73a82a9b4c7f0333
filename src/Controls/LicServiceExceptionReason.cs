namespace SelroVik.LicenseActivator.Controls
{
    /// <summary>
    /// Reasons used to distinguish between exceptions from X-Formation web
    /// service.
    /// </summary>
    public enum LicServiceExceptionReason
    {
        /// <summary>
        /// Success.
        /// </summary>
        Success = 0,
        /// <summary>
        /// Unknown error.
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// Invalid username or password error.
        /// </summary>
        InvalidUsernameOrPassword = 1,
        /// <summary>
        /// Unauthorized access error.
        /// </summary>
        UnauthorizedAccess = 2,
        /// <summary>
        /// Object not found error.
        /// </summary>
        ObjectNotFound = 3,
        /// <summary>
        /// Database error.
        /// </summary>
        DatabaseError = 4,
        /// <summary>
        /// Invalid argument error.
        /// </summary>
        InvalidArgumentException = 5,
        /// <summary>
        /// System error.
        /// </summary>
        SystemError = 6,
        /// <summary>
        /// License exists error.
        /// </summary>
        LicenseExists = 7,
        /// <summary>
        /// License generator executable not found error.
        /// </summary>
        NoLicgen = 8,
        /// <summary>
        /// License creation failed error.
        /// </summary>
        LicenseCreationFailed = 9,
        /// <summary>
        /// License does not exist error.
        /// </summary>
        LicenseDoesNotExist = 10,
        /// <summary>
        /// Invalid authentication data error.
        /// </summary>
        InvalidAuthenticationData = 11,
        /// <summary>
        /// License number exceeded error.
        /// </summary>
        LicensesNumberExceeded = 12,
        /// <summary>
        /// Order count exceeded error.
        /// </summary>
        OrdersCountExceeded = 13,
        /// <summary>
        /// License server configuration error.
        /// </summary>
        ConfigurationError = 14,
        /// <summary>
        /// License server license checkout error.
        /// </summary>
        LDSLicenseCheckoutError = 15,
        /// <summary>
        /// License server license get feature info error.
        /// </summary>
        LDSLicenseGetFeatureInfoFailed = 16,
        /// <summary>
        /// License server license parsing error.
        /// </summary>
        LDSLicenseParsingError = 17,
        /// <summary>
        /// FLEXnet license input generation error.
        /// </summary>
        FlexNetLicenseInputGenerationError = 18,
        /// <summary>
        /// FLEXnet license generation error.
        /// </summary>
        FlexNetLicenseGenerationError = 19,
        /// <summary>
        /// Invalid license generator type error.
        /// </summary>
        LicenseGeneratorTypeError = 20
    }
}
