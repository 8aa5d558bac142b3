using Cyrerio.Common;
using CommonEnum = Cyrerio.Common.CommonEnum;
using System;

namespace Cyrerio.View
{
    /// <summary>
    /// 바코드 타입과 , 인식할 데이터를가지고 있어야 한다.
    /// </summary>
    public interface IBaseBarcodeLayerView
    {
        CommonEnum.BarcodeType Type { get; set; }

        string Data { get; set; }

        /// <summary>
        /// Upper limit on the length of Data for the chosen barcode type.
        /// </summary>
        int MaxLength { get; set; }
    }
}
