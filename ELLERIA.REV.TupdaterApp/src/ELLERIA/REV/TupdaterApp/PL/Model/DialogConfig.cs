/*
 * Holds dialog settings; the constructor calls SetDefault, which is public so callers can run it
 * again later.
 */
using System.Windows;

namespace ELLERIA.REV.TupdaterApp.PL.Model
{
    public class DialogConfig
    {
        
        public DialogConfig()
        {
            SetDefault();
        }
        public void SetDefault()
        {
            
        }
    }
}
