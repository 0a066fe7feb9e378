-- The ActivityCharge panel.
ActivityChargePanel = {}
