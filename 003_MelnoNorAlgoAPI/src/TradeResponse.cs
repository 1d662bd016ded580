namespace MelnoNor.Algo.API {
  using MelnoNor.Algo.API.Data;
  using MelnoNor.Algo.API.Internals;
  using System;

  using System.Threading.Tasks;

  /// <summary>
  /// The response from a trade request.
  /// </summary>
  public class TradeResponse {
    private ErrorCode? error;
    private IPendingOrder pendingOrder;
    private IPosition position;
    private int requestId;
    private TradeActionType actionType;
    /// <summary>
    /// Never set by the constructor; the requester assigns it after the response is created.
    /// </summary>
    private object state;  // The state to be made available to completion call back
    private TaskCompletionSource<TradeResponse> completionSource;

    /// <summary>
    /// Every response owns its own completion source, so Task exists from construction and is not
    /// yet finished.
    /// </summary>
    internal TradeResponse(IPendingOrder pendingOrder, int requestId, TradeActionType actionType) {
      this.PendingOrder = pendingOrder;
      this.RequestId = requestId;
      this.ActionType = actionType;
      this.CompletionSource = new TaskCompletionSource<TradeResponse>();
    }

    /// <summary>
    /// Indicates if there is an error. Null if there is no error.
    /// </summary>
    public ErrorCode? Error {
      get { return this.error; }
      internal set { this.error = value; }
    }

    /// <summary>
    /// Indicates if the requested trade action was completed or the
    /// trade request was prematurely aborted.
    /// </summary>
    public bool IsSuccessful {
      // True only once MarkAsCompleted has run; a faulted or still pending task reads as false.
      get { return CompletionSource.Task.Status == TaskStatus.RanToCompletion; }
    }
    
    /// <summary>
    /// Pending Order of the request. Null if dealt at market or if rejected.
    /// </summary>
    public IPendingOrder PendingOrder {
      get { return this.pendingOrder; }
      // Fixed at construction; a market deal fills Position instead.
      private set { this.pendingOrder = value; }
    }

    /// <summary>
    /// Gets the position that the request has generated if it was dealt at market.
    /// </summary>
    public IPosition Position {
      get { return this.position; }
      internal set { this.position = value; }
    }
    
    /// <summary>
    /// number of the request which generated this response
    /// </summary>
    internal int RequestId {
      get { return this.requestId; }
      private set { this.requestId = value; }
    }

    /// <summary>
    /// the type of algo action the trade response is for.
    /// </summary>
    internal TradeActionType ActionType {
      get { return this.actionType; }
      set { this.actionType = value; }
    }

    /// <summary>
    /// contains an arbitrary object to be set by the requester.
    /// </summary>
    internal Object State {
      get { return this.state; }
      set { this.state = value; }
    }

    internal TaskCompletionSource<TradeResponse> CompletionSource {
      get { return this.completionSource; }
      private set { this.completionSource = value; }
    }

    /// <summary>
    /// The same Task is handed out on every read, so all awaiters see one outcome.
    /// </summary>
    internal Task<TradeResponse> Task {
      get { return CompletionSource.Task; }
    }

    internal void MarkAsCompleted() {
      // SetResult throws if the task is already completed or faulted, so each response must be
      // finished exactly once.
      CompletionSource.SetResult(this);
    }

    internal void MarkAsFaulted(Exception exception) {
      // The exception surfaces to awaiters of Task, and IsSuccessful stays false.
      CompletionSource.SetException(exception);
    }
  }
}
