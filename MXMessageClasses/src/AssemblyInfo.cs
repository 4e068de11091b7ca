#region Using directives


#endregion
