/*
 * Declares chart-related SmartSearch classes that each consist only of a public parameterless
 * constructor with an empty body. None of them holds fields, implements an interface or defines
 * methods, so creating one does nothing beyond allocating the object, and nothing here reads or
 * stores search parameters.
 */
namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// Unlike the ParamHunt modules in this namespace, these types have no Params dictionary and no
    /// Dispose, so they cannot be passed where either is required.
    /// </summary>
    public class SSChartSetting
    {
        public SSChartSetting()
        {

        }
    }

    public class SSIndicator
    {
        public SSIndicator()
        { 
        }    
    }

    public class SSRSI
    { 
        public SSRSI()
        { 
        }   
    }

    public class SSChartingTools
    { 
        public SSChartingTools()
        { 
        } 
    }

    public class SSChartInterval
    { 
        public SSChartInterval()
        { 
        }    
    }

    public class SSChartType
    {
        public SSChartType()
        {
        }

    }

    public class SSChartLinking
    { 
       public SSChartLinking()
       { 
       }    
    }

    public class SSChartBook
    { 
        public SSChartBook()
        { 
        }    
    }

    public class SSChartTemplate
    { 
        public SSChartTemplate()
        {
        }
    }

    public class SSHideStudy
    {
        public SSHideStudy()
        { 
        }
    }

    public class SSRemoveTools
    {
        public SSRemoveTools()
        {
        }     
    }

    public class SSRemoveAllTools
    { 
        public SSRemoveAllTools()
        {
        }
    }

    public class SSHideTool
    {
        public SSHideTool()
        {
        }
    }

    public class SSChartShowOptions
    { 
        public SSChartShowOptions()
        {
        }
    }

    public class SSChartChange
    {
        public SSChartChange()
        {
        }
    }

    public class SSTrackerball
    {
        public SSTrackerball()
        {
        }
    }

    public class SSCrosshair
    { 
        public SSCrosshair()
        { 
        }

    }

    /// <summary>
    /// Like the others, this type carries no state to set after construction.
    /// </summary>
    public class SSAlertToTrade
    {
        public SSAlertToTrade()
        {
        }

    }
}
