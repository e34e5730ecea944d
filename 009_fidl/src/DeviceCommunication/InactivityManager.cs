/*
 * Shuts a pen device down after a set number of minutes without new values from it. The
 * constructor reads the mode and timeout from settings, stamps the start time and subscribes to
 * messenger messages. Each new-values message resets that time stamp, while mode, timeout and
 * battery messages update the flags the check reads. A periodic timer, or a direct CheckShutdown
 * call, compares elapsed time with the timeout and publishes a shutdown message. Shutdown or a
 * disconnect message ends all subscriptions and stops the timer.
 */
using DeviceCommunication.Contract;
using System;
using System.Threading;
using DeviceCommunication.Contract.Messages;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;


namespace DeviceCommunication
{
  public class InactivityManager
  {
    private readonly IMessenger _messenger;
    private readonly IPenDevice _device;
    private readonly ITimeService _timeService;

    /// <summary>
    /// Created lazily by SetUpTimer; set back to null once Unsubscribe stops and disposes it.
    /// </summary>
    private Timer _timer;

    /// <summary>
    /// Time of the last new values from the device, or of construction; inactivity is measured from
    /// here.
    /// </summary>
    private DateTime _inactiveTimeStartMeasuring;
    /// <summary>
    /// A value of 0 turns shutdown off, since the callback returns when it is below 1.
    /// </summary>
    private uint _inactiveTimeToShutdownInMinutes;

    private bool _freerunningMode;
    private bool _charging;

    private readonly ISubscription<NewValuesFromDeviceMessage> _subscriptionNewValuesFromDevice;
    private readonly ISubscription<EnergySavingModeChangedMessage> _subscriptionEnergySavingModeChanged;
    private readonly ISubscription<MeasurementModeChangedMessage> _subscriptionMeasurementModeChanged;
    private readonly ISubscription<BatteryStateMessage> _subscriptionBatteryStateMessage;
    private readonly ISubscription<DeviceDisconnectedMessage> _subscriptionDeviceDisconnected;

    private uint _timerPeriodMsec;

    public InactivityManager(IMessenger messenger, IDataManager dataManager, IPenDevice device, ITimeService timeService)
    {
      _messenger = messenger;
      _device = device;
      _timeService = timeService;

      _subscriptionNewValuesFromDevice = _messenger.Subscribe<NewValuesFromDeviceMessage>(OnNewValuesFromDeviceMessage);
      _subscriptionEnergySavingModeChanged = _messenger.Subscribe<EnergySavingModeChangedMessage>(OnEnergySavingModeChangedMessage);
      _subscriptionMeasurementModeChanged = _messenger.Subscribe<MeasurementModeChangedMessage>(OnMeasurementModeChanged);
      _subscriptionBatteryStateMessage = _messenger.Subscribe<BatteryStateMessage>(OnBatteryStateMessage);
      _subscriptionDeviceDisconnected = _messenger.Subscribe<DeviceDisconnectedMessage>(OnDeviceDisconnected);

      // The data manager is used only here, for the initial mode and timeout; later changes arrive
      // by message.
      var settings = dataManager.GetSettings();

      _freerunningMode = settings.MeasurementMode == Pelnenix.VelneVel.DataModel.Impl.Settings.MeasurementModeEnum.Continuous;

      // Must be set before SetShutdownTime, because the timer's first tick comes without delay and
      // an unset DateTime would make the elapsed minutes huge, shutting the device down at once.
      _inactiveTimeStartMeasuring = _timeService.Now();
      // +10 ms is to ensure we measure long enough...
      SetShutdownTime((uint)settings.EnergySavingModeAfterMinutes);
      LogManager.DebugWriteLine("InactivityManager.Ctor called.");
    }

    private void SetShutdownTime(uint shutdownTimeInMinutes)
    {
      _inactiveTimeToShutdownInMinutes = shutdownTimeInMinutes;
      // Example: 5 minutes gives 5 * 60 * 1000 + 10 = 300010 ms; with 0 minutes the period is 10
      // ms and each tick returns at once.
      _timerPeriodMsec = _inactiveTimeToShutdownInMinutes * 60 * 1000 + 10;

      SetUpTimer();
    }

    private void OnDeviceDisconnected(DeviceDisconnectedMessage obj)
    {
      Unsubscribe();
    }

    private void OnMeasurementModeChanged(MeasurementModeChangedMessage msg)
    {
      LogManager.DebugWriteLine($"InactivityManager received MeasurementModeChangedMessage. New value: {msg.MeasurementMode}");

      _freerunningMode = msg.MeasurementMode == Pelnenix.VelneVel.DataModel.Impl.Settings.MeasurementModeEnum.Continuous;
      SetUpTimer();
    }

    private void SetUpTimer()
    {
      // Switching to continuous mode leaves a running timer in place; the flag check in the
      // callback ignores its ticks.
      if (_freerunningMode)
        return; // Don't set timer in freerunning mode.

      if (_timer == null)
      {
        // Due time 0 runs the first check at once, then every _timerPeriodMsec milliseconds on a
        // thread-pool thread.
        _timer = new Timer(InactiveTimeMeasuringCallback, null, 0, _timerPeriodMsec);
      }
      else
      {
        // Restarts with the new period and an immediate check; the inactivity start time is not
        // reset here.
        _timer.Change(0, _timerPeriodMsec);
      }
    }

    private void OnEnergySavingModeChangedMessage(EnergySavingModeChangedMessage msg)
    {
      LogManager.DebugWriteLine($"InactivityManager received EnergySavingModeChangedMessage. New value: {msg.EnergySavingModeAfterMinutes}");
      SetShutdownTime((uint)msg.EnergySavingModeAfterMinutes);
    }

    private void OnNewValuesFromDeviceMessage(NewValuesFromDeviceMessage obj)
    {
      _inactiveTimeStartMeasuring = _timeService.Now();
    }

    private void InactiveTimeMeasuringCallback(object state)
    {
      // Don't shutdown device in case of freerunning (infinite mode).
      if (_freerunningMode || _charging || _inactiveTimeToShutdownInMinutes < 1)
        return;

      // Example: timeout 5, last values at 10:00:00, tick at 10:05:00.01 gives about 5.0002
      // minutes, at least 5, so the device is shut down.
      if ((_timeService.Now() - _inactiveTimeStartMeasuring).TotalMinutes >= _inactiveTimeToShutdownInMinutes)
      {
        _messenger.Publish(new ShutdownDeviceMessage(_device));
        LogManager.DebugWriteLine($"{_timeService.Now()}: Shutdown device...");
        Unsubscribe();
      }
    }

    private void Unsubscribe()
    {
      _messenger.UnSubscribe(_subscriptionNewValuesFromDevice);
      _messenger.UnSubscribe(_subscriptionEnergySavingModeChanged);
      _messenger.UnSubscribe(_subscriptionMeasurementModeChanged);
      _messenger.UnSubscribe(_subscriptionBatteryStateMessage);
      _messenger.UnSubscribe(_subscriptionDeviceDisconnected);

      if (_timer != null)
      {
        try
        {
          // Setting due time and period to -1 (infinite) halts ticks before Dispose.
          _timer.Change(-1, -1);
          _timer.Dispose();
        }
        catch (ObjectDisposedException ode)
        {
          LogManager.DebugWriteLine($"InactivityManager.Unsubscribe(): Timer already disposed. {ode}");
        }
        _timer = null;
      }
    }
    
    private void OnBatteryStateMessage(BatteryStateMessage message)
    {
      if (message?.PenDevice == null)
        return;
      try
      {
        // Battery messages for other devices, matched by name, are ignored; while charging, no
        // shutdown happens.
        if (message.PenDevice.Name == _device.Name)
          _charging = message.Charging;
      }
      catch (Exception e)
      {
        LogManager.TrackError(e, "InactivityManager.OnBatteryStateMessage");
      }
    }

    /// <summary>
    /// Runs the same check synchronously on the caller's thread, outside the timer schedule.
    /// </summary>
    public void CheckShutdown()
    {
      InactiveTimeMeasuringCallback(null);
    }
  }
}
