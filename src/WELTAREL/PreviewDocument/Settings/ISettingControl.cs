/*
 * A setting that can be enabled or disabled and reports property changes.
 */
using System;
using System.ComponentModel;


	
namespace WELTAREL.PreviewDocument.Settings
{
    public interface ISettingControl : ISetting,INotifyPropertyChanged
	{
        Boolean IsEnabled{get;set;}
    }
}
