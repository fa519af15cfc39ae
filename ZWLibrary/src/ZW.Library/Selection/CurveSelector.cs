/*
 * Prompts the user to pick a single curve entity, repeating the prompt until a pick succeeds or
 * the user cancels, then exposes the picked entity and point. Evaluate must run first, since both
 * properties read the stored prompt result.
 */
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;

using ZwSoft.ZwCAD.Runtime;

namespace ZWLibrary
{
    public class CurveSelector
    {
        PromptEntityResult _res;
        PromptEntityOptions _opt;

        public CurveSelector(string prompt, string rejectedMessage)
        {
            _opt = new PromptEntityOptions(prompt);
            _opt.SetRejectMessage(rejectedMessage);
            // The false argument accepts any subclass of Curve, not only Curve itself; the reject
            // message must be set before this call.
            _opt.AddAllowedClass(typeof(ZwSoft.ZwCAD.DatabaseServices.Curve), false);




        }
        public ErrorStatus Evaluate()
        {
            do
            {
                Document doc = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                _res = doc.Editor.GetEntity(_opt);
                // Any status other than OK or Cancel loops back to the prompt.
                if (_res.Status == PromptStatus.OK)
                {
                    return ErrorStatus.OK;
                }

            } while (_res.Status != PromptStatus.Cancel);



            return ErrorStatus.Cancel;
        }
        public ZwSoft.ZwCAD.Geometry.Point3d PickedPoint
        {
            get
            {
                return _res.PickedPoint;
            }
        }
        public ZwSoft.ZwCAD.DatabaseServices.ObjectId Selected
        {
            get
            {
                return _res.ObjectId;
            }
        }
        
    }
}
