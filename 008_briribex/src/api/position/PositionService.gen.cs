using briribex.zalsator;
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api.core;

namespace briribex.api.position
{


// -----------------------------------------------
// WARNING: generated code by briribex zalsator async codegen. DO NOT EDIT!
// -----------------------------------------------

abstract class PositionServiceBlank : ServiceBase
{
	// streams
    protected TableStream<ManualFill, int> _manual_fills_stream =
        new TableStream<ManualFill, int>(manual_fills_key, manual_fills_is_removed);
    protected TableStream<PositionUnit, int> _position_data_stream =
        new TableStream<PositionUnit, int>(position_data_key, position_data_is_removed);
    protected TableStream<PNLUnit, int> _pnl_data_stream =
        new TableStream<PNLUnit, int>(pnl_data_key, pnl_data_is_removed);
    protected TableStream<AccountPNL, uint> _pnl_account_data_stream =
        new TableStream<AccountPNL, uint>(pnl_account_data_key, pnl_account_data_is_removed);

    // constructor
    protected PositionServiceBlank(ServiceContext sc, string qualifier = "")
        : base(sc, "PositionService", qualifier, _methods)
    {
    }

    protected static int manual_fills_key( ManualFill r)
    {
        return r.RecordId;
    }
    protected static bool manual_fills_is_removed( ManualFill r)
    {
        return r.Removed;
    }
    protected static int position_data_key( PositionUnit r)
    {
        return r.RecordId;
    }
    protected static bool position_data_is_removed( PositionUnit r)
    {
        return false;
    }
    protected static int pnl_data_key( PNLUnit r)
    {
        return r.RecordId;
    }
    protected static bool pnl_data_is_removed( PNLUnit r)
    {
        return false;
    }
    protected static uint pnl_account_data_key( AccountPNL r)
    {
        return r.AccountId;
    }
    protected static bool pnl_account_data_is_removed( AccountPNL r)
    {
        return false;
    }




    public override void call_method(uint req_id, ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback)
    {
        switch(method.index)
        {
            case 0: // create_manual_fill
                try
                {
                    create_manual_fill(param as ManualFillBatch) // request
                    .ContinueWith(t =>
                    {
                        Result result = new Result{status = ErrorCode.Success, stream_status = StreamStatus.Last};
                        if (t.Status == TaskStatus.RanToCompletion)
                        {
                            result.values.Add(t.Result);
                        }
                        else
                        {
                            result.status = ErrorCode.GenericError;
                            AggregateException ae = t.Exception;
                            if (ae != null && ae.InnerExceptions.Count > 0)
                            {
                                result.error_msg = ae.InnerExceptions[0].Message;
                            }
                        }
                        callback(result);
                    });
                }
                catch (Exception e)
                {
                    Result result = new Result{status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = e.Message};
                    callback(result);
                }
                break;

            case 1: // update_manual_fill
                try
                {
                    update_manual_fill(param as ManualFillBatch) // request
                    .ContinueWith(t =>
                    {
                        Result result = new Result{status = ErrorCode.Success, stream_status = StreamStatus.Last};
                        if (t.Status == TaskStatus.RanToCompletion)
                        {
                            result.values.Add(t.Result);
                        }
                        else
                        {
                            result.status = ErrorCode.GenericError;
                            AggregateException ae = t.Exception;
                            if (ae != null && ae.InnerExceptions.Count > 0)
                            {
                                result.error_msg = ae.InnerExceptions[0].Message;
                            }
                        }
                        callback(result);
                    });
                }
                catch (Exception e)
                {
                    Result result = new Result{status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = e.Message};
                    callback(result);
                }
                break;

            case 2: // remove_manual_fill
                try
                {
                    remove_manual_fill(param as ManualFillBatch) // request
                    .ContinueWith(t =>
                    {
                        Result result = new Result{status = ErrorCode.Success, stream_status = StreamStatus.Last};
                        if (t.Status == TaskStatus.RanToCompletion)
                        {
                            result.values.Add(t.Result);
                        }
                        else
                        {
                            result.status = ErrorCode.GenericError;
                            AggregateException ae = t.Exception;
                            if (ae != null && ae.InnerExceptions.Count > 0)
                            {
                                result.error_msg = ae.InnerExceptions[0].Message;
                            }
                        }
                        callback(result);
                    });
                }
                catch (Exception e)
                {
                    Result result = new Result{status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = e.Message};
                    callback(result);
                }
                break;

            case 3: // update_security_parameters
                try
                {
                    update_security_parameters(param as SecurityParametersBatchOp) // request
                    .ContinueWith(t =>
                    {
                        Result result = new Result{status = ErrorCode.Success, stream_status = StreamStatus.Last};
                        if (t.Status == TaskStatus.RanToCompletion)
                        {
                            result.values.Add(t.Result);
                        }
                        else
                        {
                            result.status = ErrorCode.GenericError;
                            AggregateException ae = t.Exception;
                            if (ae != null && ae.InnerExceptions.Count > 0)
                            {
                                result.error_msg = ae.InnerExceptions[0].Message;
                            }
                        }
                        callback(result);
                    });
                }
                catch (Exception e)
                {
                    Result result = new Result{status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = e.Message};
                    callback(result);
                }
                break;

            case 4: // manual_fills
                try
                {
                    bool first = true;
                    subscribe_manual_fills(req_id, param as VoidMessage, // request
                        values =>
                        {
                            Result result = new Result{status = ErrorCode.Success, stream_status = first ? StreamStatus.First : StreamStatus.More, values = values.Select(x => (IMessage)x).ToList()};
                            first = false;
                            callback(result);
                        }
                    );
                }
                catch (Exception e)
                {
                    Result result = new Result{status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = e.Message};
                    callback(result);
                }
                break;

            case 5: // position_data
                try
                {
                    bool first = true;
                    subscribe_position_data(req_id, param as VoidMessage, // request
                        values =>
                        {
                            Result result = new Result{status = ErrorCode.Success, stream_status = first ? StreamStatus.First : StreamStatus.More, values = values.Select(x => (IMessage)x).ToList()};
                            first = false;
                            callback(result);
                        }
                    );
                }
                catch (Exception e)
                {
                    Result result = new Result{status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = e.Message};
                    callback(result);
                }
                break;

            case 6: // pnl_data
                try
                {
                    bool first = true;
                    subscribe_pnl_data(req_id, param as VoidMessage, // request
                        values =>
                        {
                            Result result = new Result{status = ErrorCode.Success, stream_status = first ? StreamStatus.First : StreamStatus.More, values = values.Select(x => (IMessage)x).ToList()};
                            first = false;
                            callback(result);
                        }
                    );
                }
                catch (Exception e)
                {
                    Result result = new Result{status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = e.Message};
                    callback(result);
                }
                break;

            case 7: // pnl_account_data
                try
                {
                    bool first = true;
                    subscribe_pnl_account_data(req_id, param as VoidMessage, // request
                        values =>
                        {
                            Result result = new Result{status = ErrorCode.Success, stream_status = first ? StreamStatus.First : StreamStatus.More, values = values.Select(x => (IMessage)x).ToList()};
                            first = false;
                            callback(result);
                        }
                    );
                }
                catch (Exception e)
                {
                    Result result = new Result{status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = e.Message};
                    callback(result);
                }
                break;
        }
    }

    public abstract Task<PositionServiceResponse> create_manual_fill(ManualFillBatch request);
    public abstract Task<PositionServiceResponse> update_manual_fill(ManualFillBatch request);
    public abstract Task<PositionServiceResponse> remove_manual_fill(ManualFillBatch request);
    public abstract Task<SecurityParametersBatchOpResponse> update_security_parameters(SecurityParametersBatchOp request);
    public abstract void subscribe_manual_fills(uint subs_id, VoidMessage request, Action<IEnumerable<ManualFill>> sink);
    public abstract void unsubscribe_manual_fills(uint subs_id);
    public abstract void subscribe_position_data(uint subs_id, VoidMessage request, Action<IEnumerable<PositionUnit>> sink);
    public abstract void unsubscribe_position_data(uint subs_id);
    public abstract void subscribe_pnl_data(uint subs_id, VoidMessage request, Action<IEnumerable<PNLUnit>> sink);
    public abstract void unsubscribe_pnl_data(uint subs_id);
    public abstract void subscribe_pnl_account_data(uint subs_id, VoidMessage request, Action<IEnumerable<AccountPNL>> sink);
    public abstract void unsubscribe_pnl_account_data(uint subs_id);

    public override void cancel_call(uint req_id, ServiceKey service, MethodDescriptor method)
    {
        switch(method.index)
        {
            case 4:
                unsubscribe_manual_fills(req_id);
                break;

            case 5:
                unsubscribe_position_data(req_id);
                break;

            case 6:
                unsubscribe_pnl_data(req_id);
                break;

            case 7:
                unsubscribe_pnl_account_data(req_id);
                break;
        }
    }

    static readonly MethodDescriptor create_manual_fill_desc =
        new MethodDescriptor { name = "create_manual_fill", index = 0, param = ManualFillBatch.Descriptor, result = PositionServiceResponse.Descriptor};
    static readonly MethodDescriptor update_manual_fill_desc =
        new MethodDescriptor { name = "update_manual_fill", index = 1, param = ManualFillBatch.Descriptor, result = PositionServiceResponse.Descriptor};
    static readonly MethodDescriptor remove_manual_fill_desc =
        new MethodDescriptor { name = "remove_manual_fill", index = 2, param = ManualFillBatch.Descriptor, result = PositionServiceResponse.Descriptor};
    static readonly MethodDescriptor update_security_parameters_desc =
        new MethodDescriptor { name = "update_security_parameters", index = 3, param = SecurityParametersBatchOp.Descriptor, result = SecurityParametersBatchOpResponse.Descriptor};
    static readonly MethodDescriptor manual_fills_desc =
        new MethodDescriptor { name = "manual_fills", index = 4, param = VoidMessage.Descriptor, result = ManualFill.Descriptor};
    static readonly MethodDescriptor position_data_desc =
        new MethodDescriptor { name = "position_data", index = 5, param = VoidMessage.Descriptor, result = PositionUnit.Descriptor};
    static readonly MethodDescriptor pnl_data_desc =
        new MethodDescriptor { name = "pnl_data", index = 6, param = VoidMessage.Descriptor, result = PNLUnit.Descriptor};
    static readonly MethodDescriptor pnl_account_data_desc =
        new MethodDescriptor { name = "pnl_account_data", index = 7, param = VoidMessage.Descriptor, result = AccountPNL.Descriptor};

    static readonly MethodDescriptor[] _methods = {create_manual_fill_desc, update_manual_fill_desc, remove_manual_fill_desc, update_security_parameters_desc, manual_fills_desc, position_data_desc, pnl_data_desc, pnl_account_data_desc};
}

}
