/*
 * Names the stored settings as an enum whose members count up from 0, so RF_HEADER is 0 and
 * RTH_MIN_THR is 37.
 */
namespace eLeReSConfigurator
{
    public enum NMemoryVar {
        RF_HEADER,
        TX_POWER,
        FREQUENCY,
        RSSI,
        FAILSAFE,
        BIND_CHANNELS,
        CHANNELS,
        LOCALIZER,
        FAILSAFE_DELAY,
        SBUS,
        CH_REDIR1,
        CH_REDIR2,
        CH_REDIR3,
        CH_REDIR4,
        CH_REDIR5,
        TELEMETRY,
        HT_CHANNELS,
        UART_SPEED,
        RSSI_ALARM,
        BAT_ALARM,
        VOLT_CALIB,
        TX_BAT_ALARM,
        MAX_PPM_CHANNELS,
        TEMP_CALIB,
        MIN_SAT,
        GPS_FILTER,
        AZ_RANGE,
        AZ_MID,
        EL_RANGE,
        EL_MID,
        SSLOW1,
        SSLOW2,
        SSLOW_RATE,
        CURR_OFFSET,
        CURR_CALIB,
        STEPPER_STEPS,
        APPIDS,
        RTH_MIN_THR,

        /// <summary>
        /// MAX equals the number of members before it, 38; inserting a member above it shifts every
        /// later value.
        /// </summary>
        MAX
    }
}
