/*
 * Carries each callback call's result and error to a screen. Where an agent builds one, it passes
 * the service result, the caught exception or null, cancelled false, and null user state. Result
 * calls RaiseExceptionIfNecessary first, so when Error is set it throws a
 * TargetInvocationException wrapping that error instead of returning; check e.Error before reading
 * Result. On failure the stored result is the type's default.
 */
using System;
using System.ComponentModel;

namespace Common.SmartePDSService
{
    // The completed-event args that the agents hand to a screen's callback, as a service
    // reference declares them: Result throws the call's error instead of returning a value.
    public class GasAgencyGetAllCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Holds GasAgencyGetAll's reply; default when the call failed.
        /// </summary>
        private readonly returndbmlGasAgency _result;

        /// <summary>
        /// userState is passed on as UserState, and Cancelled is fixed false.
        /// </summary>
        public GasAgencyGetAllCompletedEventArgs(returndbmlGasAgency result, Exception error, object userState)
            : base(error, false, userState)
        {
            _result = result;
        }

        /// <summary>
        /// Throwing getter: each access rechecks Error, so every read on a failed call throws.
        /// </summary>
        public returndbmlGasAgency Result
        {
            get
            {
                // Of the base's two throws, only the wrapped-error one can fire here, since
                // cancellation is never reported.
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }

    public class GasCompanyGetAllCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Filled from GasCompanyGetAll through the agent's callback.
        /// </summary>
        private readonly returndbmlGasCompany _result;

        public GasCompanyGetAllCompletedEventArgs(returndbmlGasCompany result, Exception error, object userState)
            : base(error, false, userState)
        {
            _result = result;
        }

        public returndbmlGasCompany Result
        {
            get
            {
                // There is no fallback value: a failed GasCompanyGetAll leaves only Error to read.
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }

    /// <summary>
    /// Result of MastersCollectionGetByBusinessProcessId; a bad id argument shows up here as the
    /// error.
    /// </summary>
    public class MastersCollectionGetByBusinessProcessIdCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly returndbmlMastersCollection _result;

        /// <summary>
        /// The error is the exception the agent's callback call captured, null on success.
        /// </summary>
        public MastersCollectionGetByBusinessProcessIdCompletedEventArgs(returndbmlMastersCollection result, Exception error, object userState)
            : base(error, false, userState)
        {
            _result = result;
        }

        public returndbmlMastersCollection Result
        {
            get
            {
                // A FormatException from the id conversion is rethrown here, wrapped.
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }

    /// <summary>
    /// Result of PropertiesGetByPropertyTypeId, built in MasterWCFagent's callback.
    /// </summary>
    public class PropertiesGetByPropertyTypeIdCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly returndbmlProperties _result;

        public PropertiesGetByPropertyTypeIdCompletedEventArgs(returndbmlProperties result, Exception error, object userState)
            : base(error, false, userState)
        {
            // Stored without inspection; the error, not this field, signals failure.
            _result = result;
        }

        public returndbmlProperties Result
        {
            get
            {
                // Same guard: no value is returned while Error holds an exception.
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }

    /// <summary>
    /// Carries a returndbmlRationCardComponent and an error in the same pattern.
    /// </summary>
    public class RationCardComponentGetByRationCardIdCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly returndbmlRationCardComponent _result;

        public RationCardComponentGetByRationCardIdCompletedEventArgs(returndbmlRationCardComponent result, Exception error, object userState)
            : base(error, false, userState)
        {
            _result = result;
        }

        public returndbmlRationCardComponent Result
        {
            get
            {
                // Throws before returning when Error is set.
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }

    /// <summary>
    /// Wraps a returndbmlStatus, the type declared for RationCardDelete's reply.
    /// </summary>
    public class RationCardDeleteCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly returndbmlStatus _result;

        public RationCardDeleteCompletedEventArgs(returndbmlStatus result, Exception error, object userState)
            : base(error, false, userState)
        {
            _result = result;
        }

        public returndbmlStatus Result
        {
            get
            {
                // Only the error case throws, as cancelled is never true.
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }

    /// <summary>
    /// Edit, fetch and insert each have their own args type though all carry returndbmlRationCard,
    /// so a handler's signature fixes which call it serves.
    /// </summary>
    public class RationCardEditCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly returndbmlRationCard _result;

        public RationCardEditCompletedEventArgs(returndbmlRationCard result, Exception error, object userState)
            : base(error, false, userState)
        {
            _result = result;
        }

        public returndbmlRationCard Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }

    public class RationCardGetByRationCardIdCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly returndbmlRationCard _result;

        public RationCardGetByRationCardIdCompletedEventArgs(returndbmlRationCard result, Exception error, object userState)
            : base(error, false, userState)
        {
            _result = result;
        }

        /// <summary>
        /// The getter checks Error before returning the card.
        /// </summary>
        public returndbmlRationCard Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }

    public class RationCardInsertCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly returndbmlRationCard _result;

        public RationCardInsertCompletedEventArgs(returndbmlRationCard result, Exception error, object userState)
            : base(error, false, userState)
        {
            _result = result;
        }

        /// <summary>
        /// An insert's reply; throws instead when the insert call failed.
        /// </summary>
        public returndbmlRationCard Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }

    /// <summary>
    /// Split edit and split insert also carry returndbmlRationCard in separate types.
    /// </summary>
    public class RationCardSplitEditCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly returndbmlRationCard _result;

        public RationCardSplitEditCompletedEventArgs(returndbmlRationCard result, Exception error, object userState)
            : base(error, false, userState)
        {
            _result = result;
        }

        public returndbmlRationCard Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }

    public class RationCardSplitInsertCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly returndbmlRationCard _result;

        public RationCardSplitInsertCompletedEventArgs(returndbmlRationCard result, Exception error, object userState)
            : base(error, false, userState)
        {
            _result = result;
        }

        /// <summary>
        /// Same check: a failed split insert throws here.
        /// </summary>
        public returndbmlRationCard Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }

    /// <summary>
    /// Carries a returndbmlRationCardDeactivation together with any error.
    /// </summary>
    public class RCDeactivationGetByDeativationIdCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly returndbmlRationCardDeactivation _result;

        public RCDeactivationGetByDeativationIdCompletedEventArgs(returndbmlRationCardDeactivation result, Exception error, object userState)
            : base(error, false, userState)
        {
            _result = result;
        }

        /// <summary>
        /// No value escapes while Error is set.
        /// </summary>
        public returndbmlRationCardDeactivation Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }

    /// <summary>
    /// Built by SMSLogGetByBPIdDocIdSMSNo's callback with null user state.
    /// </summary>
    public class SMSLogGetByBPIdDocIdSMSNoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly returndbmlSMS _result;

        public SMSLogGetByBPIdDocIdSMSNoCompletedEventArgs(returndbmlSMS result, Exception error, object userState)
            : base(error, false, userState)
        {
            // result is default when the SMS lookup failed, since the caught error left it unset.
            _result = result;
        }

        public returndbmlSMS Result
        {
            get
            {
                // For example, if the channel times out, Error holds that TimeoutException and
                // this line throws it inside a TargetInvocationException.
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }

    /// <summary>
    /// Result of CommonWCFAgent.WorkFlowActivityEdit; the sender is that agent.
    /// </summary>
    public class WorkFlowActivityEditCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly returndbmlWorkFlowActivity _result;

        public WorkFlowActivityEditCompletedEventArgs(returndbmlWorkFlowActivity result, Exception error, object userState)
            : base(error, false, userState)
        {
            _result = result;
        }

        public returndbmlWorkFlowActivity Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }

    /// <summary>
    /// Result of CommonWCFAgent.WorkFlowActivityInsert, same shape as the edit args.
    /// </summary>
    public class WorkFlowActivityInsertCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly returndbmlWorkFlowActivity _result;

        public WorkFlowActivityInsertCompletedEventArgs(returndbmlWorkFlowActivity result, Exception error, object userState)
            : base(error, false, userState)
        {
            _result = result;
        }

        public returndbmlWorkFlowActivity Result
        {
            get
            {
                // Reading this on a failed insert throws; e.Error gives the raw exception without
                // wrapping.
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }

    /// <summary>
    /// Built in MasterWCFagent.WorkFlowGetByBPId's callback.
    /// </summary>
    public class WorkFlowGetByBPIdCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly returndbmlWorkFlow _result;

        /// <summary>
        /// The base keeps error for the Error property that handlers check before Result.
        /// </summary>
        public WorkFlowGetByBPIdCompletedEventArgs(returndbmlWorkFlow result, Exception error, object userState)
            : base(error, false, userState)
        {
            _result = result;
        }

        public returndbmlWorkFlow Result
        {
            get
            {
                // Throws if the workflow call failed; otherwise returns the server's reply.
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }
}
