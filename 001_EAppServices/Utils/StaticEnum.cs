namespace EApp.Utils.StaticEnum
{
    /// <summary>
    /// The outcome of a call. Each status's code and message are kept in ResponseCreator.
    /// </summary>
    public enum ResponseStatus
    {
        Success,
        Error,
        Exception,
        BadRequest,
        InternalServerError,
        InvalidParameter,
        MethodNotAllowed,
        WarningUpdate,
        UnValidate,
        Failed
    }

    /// <summary>
    /// What a request asks for, read from its "do" value by BaseController.DoAction.
    /// </summary>
    public enum ActionType
    {
        View,
        Add,
        Create,
        Edit,
        Update,
        Delete,
        Show,
        Hide,
        Order,
        Active,
        Public,
        Complete,
        UserModule,
        RoleModule,
        Search,
        OtherAction,
        UnAction
    }
}
