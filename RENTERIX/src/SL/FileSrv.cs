/*
 * Satisfies IFileSrv without doing any file work. The folder query ignores the directory it is
 * given and returns a new empty list, and the three conversion methods return at once with no
 * effect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Threading;
using TCADCATCOM.DL.Models;
using TCADCATCOM.SL;
using RENTERIX.PL.ViewModels.UserControls;
using RevitApplicationException = Autodesk.Revit.Exceptions.ApplicationException;

namespace RENTERIX.SL
{
    public class FileSrv : IFileSrv
    {
        public FileSrv()
        {
            
        }

     

        public System.Collections.Generic.List<TreeFileSysData> GetFolderContent(DirectoryInfo rootDir)
        {
            return new System.Collections.Generic.List<TreeFileSysData>();
        }

        public void ImageToBase64()
        {
           
        }

        public void CatDecryptToJson()
        {
          
        }

        public void JsonEncryptToCat()
        {
          
        }
    }
}
