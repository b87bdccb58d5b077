/*
 * Estimates a battery's state of charge as a percentage by counting charge over time between
 * successive readings. GetSoc sets fixed parameters (a 3750 capacity, 0.1 ohm resistance, fit and
 * noise constants), flips the current's sign and passes everything to estimate_soc. estimate_soc
 * scales the readings and derives resistance and open-circuit voltage. It then adds the previous
 * call's current times the elapsed time to the previous percentage. The previous readings sit in
 * static fields shared by every instance, so results depend on the order and timing of all calls
 * in the process.
 */
using System;

namespace selrovo.cn.BMSPro
{
    public class BmsSoc
    {
        // 定义卡尔曼滤波器结构体
        public struct kalman_filter_t
        {
            private float x; // 状态估计
            private float p; // 误差协方差
            private float k; // 卡尔曼增益
            private float q; // 过程噪声协方差
            private float r; // 测量噪声协方差
            public float X { get => x; set => x = value; }
            public float P { get => p; set => p = value; }
            public float K { get => k; set => k = value; }
            public float Q { get => q; set => q = value; }
            public float R { get => r; set => r = value; }
        }

        /// <summary>
        /// Previous call's values in scaled units: voltage and current times 1000, SOC in percent,
        /// time in seconds since time_origin; all start at zero.
        /// </summary>
        private static float last_voltage;
        private static float last_time;
        private static float last_current;
        private static float last_soc;
        /// <summary>
        /// Set once when the class is first used; current_time is measured from here.
        /// </summary>
        private static readonly DateTime time_origin = DateTime.Now;

        int VOLTAGE_SCALE = 1000;

        // 定义卡尔曼滤波器
        kalman_filter_t kf = new kalman_filter_t();

        DateTime dt2 = new DateTime();

        // 初始化卡尔曼滤波器函数
        public void kalman_filter_init(kalman_filter_t kf, float q, float r)
        {
            kf.X = 0.0f;
            kf.P = 1.0f;
            kf.K = 0.0f;
            kf.Q = q;
            kf.R = r;
        }

        // 卡尔曼滤波器更新函数
        private float kalman_filter_update(BmsSoc.kalman_filter_t kf, float z)
        {
            // Scalar Kalman step: with P=1 and R=0.1 the gain is about 0.909, so X moves about 91%
            // of the way toward z.
            kf.K = kf.P / (kf.P + kf.R);
            kf.X = kf.X + kf.K * (z - kf.X);
            kf.P = (1.0f - kf.K) * kf.P + kf.Q;
            return kf.X;
        }

        // 计算电池的内部电阻函数
        private float calculate_battery_resistance(float voltage, float current)
        {
            // Both values scale by 1000, so the ratio equals volts over amps: 3.7 V at 2 A gives
            // 1.85; zero or negative current gives 0.
            float vol = voltage * VOLTAGE_SCALE;
            float cur = current * 1000;
            float r;
            if (cur > 0)
            {
                r = vol / cur;
            }
            else
            {
                r = 0;
            }
            return r;
        }

        // 计算开路端电压函数
        private float calculate_open_circuit_voltage(float voltage, float current, float resistance)
        {
            float vol = voltage * VOLTAGE_SCALE;
            float cur = current * 1000;
            // Adds the resistance drop: 3.7 V, 2 A, 0.1 ohm gives (3700 + 200) / 1000 = 3.9.
            float U = vol + resistance * cur;
            return U / VOLTAGE_SCALE;
        }

        // 估计荷电状态函数
        private float estimate_soc(float voltage, float current, float capacity, float resistance, float q, float r, float alpha, float beta)
        {
            float soc = 0;
            float soc0 = 0;
            float cur = (current) * 1000;
            float vol = voltage * VOLTAGE_SCALE;

            float R = 0;
            float U = 0;
            R = calculate_battery_resistance(voltage, current);
            U = calculate_open_circuit_voltage(voltage, current, resistance);

            // last_voltage is zero before the first stored reading, so this branch seeds kf.X with
            // U.
            if (last_voltage == 0)
            {
                kalman_filter_init(kf, q, r);
                kf.X = U;
            }


            DateTime dt = DateTime.Now;

            float current_time = (float)((dt - time_origin).TotalSeconds);
            // Elapsed seconds since the last call, divided by 100.
            float t = (current_time - last_time) / 100;

            // 积分公式：SOC = last_SOC + (1/C) * ∫i(t) dt
            // 离散化近似：SOC_current = last_SOC + (1/C) * i(t) * Δt
            float soc_current = last_current * (t / 3600) + last_soc * capacity / 100;

            // 仅通过电压法估计的SOC (基于OCV-SOC曲线)
            float soc_voltage = alpha * soc_current / capacity + beta; // 这里alpha和beta是你需要根据OCV-SOC曲线拟合出来的参数

            // 使用卡尔曼滤波器融合电压法估计的SOC和实际估计的SOC
            float estimated_soc = kalman_filter_update(kf, soc_voltage);

            // Example: a 2 A prior reading (2000 stored) and 36000 s elapsed give t = 360 and
            // soc_current = 200, so soc0 = 200 / 3750 × 100 ≈ 5.33.
            soc0 = soc_current / capacity * 100;

            last_voltage = vol;
            last_current = cur;
            last_soc = soc0;
            last_time = current_time;

            return soc0;
        }

        public float GetSoc(float v, float c)
        {
            // Sign is inverted here, so a negative input current becomes positive charge in
            // estimate_soc.
            c = -c;

            float voltage = v; // 电池电压 (V)
            float current = c; // 电池电流 (A)

            float capacity = 3750; // 电池容量 (Ah)

            float resistance = 0.1f; // 内部电阻 (ohm)
            float alpha = 0.8f; // OCV-SOC拟合参数
            float beta = 3.2f; // OCV-SOC拟合参数


            float q = 0.01f; // 过程噪声协方差
            float r = 0.1f; // 测量噪声协方差


            float soc = estimate_soc(voltage, current, capacity, resistance, q, r, alpha, beta);

            return soc;
        }
    }

}
