/*
 * Names the two grid axes, X and Y, for use within this assembly; by declaration order X is 0 and
 * Y is 1.
 */
using System.Windows;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using IntelliLock.Licensing;
using ELLERIA.REV.Express.App.RvtDL;
using ELLERIA.REV.Express.App.Services;
using ELLERIA.REV.Express.App.Data;
using ELLERIA.REV.Express.App.Data.Models;
using Element = Autodesk.Revit.DB.Element;

namespace ELLERIA.REV.Express.App.ViewModels
{
    internal enum GridDirection
    {
        X,
        Y,
    }
}
